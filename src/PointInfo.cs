namespace GpxEditor
{
	/// <summary>
	/// A point drawn on the map canvas, kept for the mouse hit test: its pixel position, the
	/// waypoint, route or track it belongs to, and the route or track point (null for a waypoint).
	/// </summary>
	public class PointInfo
	{
		public float X;
		public float Y;
		public object Item;
		public object SubItem;

		public PointInfo(float x, float y, object item, object subItem)
		{
			this.X = x;
			this.Y = y;
			this.Item = item;
			this.SubItem = subItem;
		}
	}
}
