/*
 * Records a waypoint replacement: undo puts the old waypoint back at oldIndex, redo the new one at
 * newIndex.
 */
namespace GpxEditor
{
    public class GpxHistoryUpdateWayPoint : GpxHistoryStep
    {
        public GpxHistoryUpdateWayPoint(GpxWayPoint oldItem, int oldIndex, GpxWayPoint newItem, int newIndex)
            : base(gpxData => gpxData.WayPoints, oldItem, oldIndex, newItem, newIndex)
        {
        }
    }
}
