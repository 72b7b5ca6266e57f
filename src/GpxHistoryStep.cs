using System;
using System.Collections;

namespace GpxEditor
{
    /// <summary>
    /// One edit of one of GpxData's lists: the item that left the list at its old index and the
    /// item that entered it at its new index. An add has no old item and a remove no new one.
    /// </summary>
    public class GpxHistoryStep
    {
        Func<GpxData, IList> items;
        object oldItem;
        int oldIndex;
        object newItem;
        int newIndex;

        /// <summary>
        /// An index of -1 means that side of the step has no item.
        /// </summary>
        public GpxHistoryStep(Func<GpxData, IList> items, object oldItem, int oldIndex, object newItem, int newIndex)
        {
            this.items = items;
            this.oldItem = oldItem;
            this.oldIndex = oldIndex;
            this.newItem = newItem;
            this.newIndex = newIndex;
        }

        /// <summary>
        /// Takes the new item out and puts the old one back at its old index.
        /// </summary>
        public void Undo(GpxData gpxData)
        {
            replace(items(gpxData), newIndex, oldItem, oldIndex);
        }

        /// <summary>
        /// Takes the old item out and puts the new one in at its new index.
        /// </summary>
        public void Redo(GpxData gpxData)
        {
            replace(items(gpxData), oldIndex, newItem, newIndex);
        }

        static void replace(IList list, int removeIndex, object item, int insertIndex)
        {
            if (removeIndex >= 0) list.RemoveAt(removeIndex);
            if (insertIndex >= 0) list.Insert(insertIndex, item);
        }
    }
}
