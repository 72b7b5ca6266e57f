/*
 * Records removing a route from index: undo reinserts it there, redo removes it again.
 */
namespace GpxEditor
{
    public class GpxHistoryRemoveRoute : GpxHistoryStep
    {
        public GpxHistoryRemoveRoute(GpxRoute item, int index)
            : base(gpxData => gpxData.Routes, item, index, null, -1)
        {
        }
    }
}
