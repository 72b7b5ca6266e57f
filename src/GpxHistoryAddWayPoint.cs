/*
 * Records adding a waypoint at index: undo removes it there, redo reinserts it.
 */
namespace GpxEditor
{
    public class GpxHistoryAddWayPoint : GpxHistoryStep
    {
        public GpxHistoryAddWayPoint(GpxWayPoint item, int index)
            : base(gpxData => gpxData.WayPoints, null, -1, item, index)
        {
        }
    }
}
