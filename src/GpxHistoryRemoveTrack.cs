/*
 * Records removing a track from index: undo reinserts it there, redo removes it again.
 */
namespace GpxEditor
{
    public class GpxHistoryRemoveTrack : GpxHistoryStep
    {
        public GpxHistoryRemoveTrack(GpxTrack item, int index)
            : base(gpxData => gpxData.Tracks, item, index, null, -1)
        {
        }
    }
}
