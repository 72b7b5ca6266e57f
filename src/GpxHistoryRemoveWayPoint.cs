/*
 * Records removing a waypoint from index: undo reinserts it there, redo removes it again.
 */
namespace GpxEditor
{
    public class GpxHistoryRemoveWayPoint : GpxHistoryStep
    {
        public GpxHistoryRemoveWayPoint(GpxWayPoint item, int index)
            : base(gpxData => gpxData.WayPoints, item, index, null, -1)
        {
        }
    }
}
