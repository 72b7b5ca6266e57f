using System.Collections.Generic;

namespace GpxEditor
{
    /// <summary>
    /// Undo and redo history of one GpxData. Steps before the current position can be undone,
    /// steps after it (the ones undone last) can be redone.
    /// </summary>
    public class GpxHistory
    {
        GpxData gpxData;
        List<GpxHistoryStep> steps = new List<GpxHistoryStep>();
        int position = 0;

        public GpxHistory(GpxData gpxData)
        {
            this.gpxData = gpxData;
        }

        public bool UndoAble { get { return position > 0; } }
        public bool RedoAble { get { return position < steps.Count; } }

        /// <summary>
        /// 履歴追加
        /// A new step drops the steps that were undone before it.
        /// </summary>
        public void AddHistory(GpxHistoryStep step)
        {
            steps.RemoveRange(position, steps.Count - position);
            steps.Add(step);
            position = steps.Count;
        }

        public void Undo()
        {
            if (!UndoAble) return;

            position--;
            steps[position].Undo(gpxData);
        }

        public void Redo()
        {
            if (!RedoAble) return;

            steps[position].Redo(gpxData);
            position++;
        }

        public void Reset()
        {
            steps.Clear();
            position = 0;
        }
    }
}
