/*
 * Records a track replacement: undo puts the old track back at oldIndex, redo the new one at
 * newIndex.
 */
namespace GpxEditor
{
    public class GpxHistoryUpdateTrack : GpxHistoryStep
    {
        public GpxHistoryUpdateTrack(GpxTrack oldItem, int oldIndex, GpxTrack newItem, int newIndex)
            : base(gpxData => gpxData.Tracks, oldItem, oldIndex, newItem, newIndex)
        {
        }
    }
}
