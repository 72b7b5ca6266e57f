/*
 * Records a route replacement: undo puts the old route back at oldIndex, redo the new one at
 * newIndex.
 */
namespace GpxEditor
{
    public class GpxHistoryUpdateRoute : GpxHistoryStep
    {
        public GpxHistoryUpdateRoute(GpxRoute oldItem, int oldIndex, GpxRoute newItem, int newIndex)
            : base(gpxData => gpxData.Routes, oldItem, oldIndex, newItem, newIndex)
        {
        }
    }
}
