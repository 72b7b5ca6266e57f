/*
 * Records adding a route at index: undo removes it there, redo reinserts it.
 */
namespace GpxEditor
{
    public class GpxHistoryAddRoute : GpxHistoryStep
    {
        public GpxHistoryAddRoute(GpxRoute item, int index)
            : base(gpxData => gpxData.Routes, null, -1, item, index)
        {
        }
    }
}
