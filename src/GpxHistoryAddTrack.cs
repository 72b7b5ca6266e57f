/*
 * Records adding a track at index: undo removes it there, redo reinserts it.
 */
namespace GpxEditor
{
    public class GpxHistoryAddTrack : GpxHistoryStep
    {
        public GpxHistoryAddTrack(GpxTrack item, int index)
            : base(gpxData => gpxData.Tracks, null, -1, item, index)
        {
        }
    }
}
