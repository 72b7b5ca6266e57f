/*
 * Tests the editor window's way point, route and track buttons against sample.gpx, which is opened
 * as the edited file and loaded a second time into the buffer lists. Each test selects list
 * entries, presses buttons through Press, and answers the modal dialogs that a press opens with
 * handlers queued beforehand by Ui.OnNextDialog. It then checks the editor's private gpxData
 * object: its items, their order and its undo and redo state. The sample holds two way points
 * (Alpha, 東京), two routes (Beta Route, Zeta Route) and two tracks (Earlier, Later), in that sorted
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace GpxEditor.Tests
{
    public class EditorItemTests : EditorTest
    {
        /// <summary>
        /// Each Answer is queued before its menu click because the file dialog runs modally inside
        /// the click. Open queues its own answer, and the second answer serves the File &gt; Load
        /// dialog that fills the buffer lists.
        /// </summary>
        public EditorItemTests()
        {
            Start();
            Open(Ui.Data("sample.gpx"));
            Ui.Answer("Open", Ui.Data("sample.gpx"));
            Ui.Menu(Editor, "File", "Load");
        }

        /// <summary>
        /// Route, way point and track dialogs all have a textBox_name, so one helper serves all
        /// three.
        /// </summary>
        static void Edit(Form dialog, string name, string button)
        {
            Ui.Find<TextBox>(dialog, "textBox_name").Text = name;
            Ui.Click(dialog, button);
        }

        [Fact]
        public void WayPointEdit_OkAppliesAndCancelLeavesTheWayPoint()
        {
            // The map's selectedItem follows the list selection, as the next assertion checks.
            List("targetWayPoint").SelectedIndex = 1;
            Assert.Same(Data.WayPoints[1], Ui.Field(Map, "selectedItem"));

            // The handler has to be queued first because Press does not return until the modal
            // dialog closes. Cancel must leave the name unchanged and add no undo step.
            Ui.OnNextDialog(d => Edit(d, "Other", "Cancel"));
            Press("editWayPoint");
            Assert.Equal("東京", Data.WayPoints[1].Name);
            Assert.False(Data.UndoAble);

            Ui.OnNextDialog(d =>
            {
                Ui.Find<TextBox>(d, "textBox_lat").Text = "north";
                Edit(d, "Aardvark", "OK");
                Assert.True(d.Visible);
                Ui.Find<TextBox>(d, "textBox_lat").Text = "35.7";
                Ui.Click(d, "OK");
            });
            Press("editWayPoint");
            // Renamed to Aardvark, the way point sorts ahead of Alpha and moves from index 1 to 0.
            // The list selection moves with it.
            Assert.Equal("Aardvark", Data.WayPoints[0].Name);
            Assert.Equal("35.7", Data.WayPoints[0].Lat);
            Assert.Equal(0, List("targetWayPoint").SelectedIndex);

            // One Undo puts the original object back at index 1.
            Ui.Menu(Editor, "Edit", "Undo");
            Assert.Equal("東京", Data.WayPoints[1].Name);
        }

        [Fact]
        public void WayPoints_DeleteSeveralViewABufferOneReadOnlyAndCopy()
        {
            // With both entries selected, a single delete removes them together.
            List("targetWayPoint").SetSelected(0, true);
            List("targetWayPoint").SetSelected(1, true);
            Press("deleteWayPoint");
            Assert.Empty(Data.WayPoints);

            List("bufferWayPoint").SelectedIndex = 1;
            bool readOnly = false;
            Ui.OnNextDialog(d =>
            {
                readOnly = Ui.Find<TextBox>(d, "textBox_name").ReadOnly;
                Edit(d, "Changed", "OK");
            });
            Ui.Raise(List("bufferWayPoint"), "OnDoubleClick", EventArgs.Empty);
            Assert.True(readOnly);
            // Copy adds a separate object rather than the buffer's instance, so later edits to the
            // file leave the buffer alone.
            Press("copyWayPoint");

            Assert.Equal("東京", Data.WayPoints[0].Name);
            Assert.NotSame(Map.GpxBuffer.WayPoints[1], Data.WayPoints[0]);
        }

        [Fact]
        public void DeleteWayPoints_SelectedApartDeletesOnlyThose()
        {
            // The new way point is named Noname and sorts between Alpha and 東京. Indices 0 and 2
            // are therefore a non-adjacent selection, and only Noname should remain.
            Editor.AddWayPoint(35.5, 139.5, false);
            List("targetWayPoint").ClearSelected();
            List("targetWayPoint").SetSelected(0, true);
            List("targetWayPoint").SetSelected(2, true);

            Press("deleteWayPoint");

            Assert.Single(Data.WayPoints);
            Assert.Equal("Noname", Data.WayPoints[0].Name);
        }

        [Fact]
        public void EditAfterUndo_WithNothingSelectedChangesNothing()
        {
            // Deleting and then undoing leaves the way point and route lists with nothing
            // selected. The two edit presses that follow must not throw, must change nothing and
            // must add no undo step.
            List("targetWayPoint").SelectedIndex = 0;
            Press("deleteWayPoint");
            List("targetRoute").SelectedIndex = 0;
            Press("deleteRoute");
            Ui.Menu(Editor, "Edit", "Undo");
            Ui.Menu(Editor, "Edit", "Undo");

            Press("editWayPoint");
            Press("editRoute");

            Assert.False(Editor.IsDisposed);
            Assert.Equal(2, Data.WayPoints.Count);
            Assert.Equal(2, Data.Routes.Count);
            Assert.False(Data.UndoAble);
        }

        [Fact]
        public void Routes_EditShowsThePointsAndRenamesDeleteAndCopy()
        {
            // Index 1 is Zeta Route. The dialog's label shows its point count and length, and Show
            // in Map recenters the map before OK.
            List("targetRoute").SelectedIndex = 1;
            string property = null;
            int points = 0;
            Ui.OnNextDialog(d =>
            {
                property = Ui.Find<Label>(d, "label_property").Text;
                points = Ui.Find<ListBox>(d, "listBox_routePoint").Items.Count;
                Ui.Click(d, "Show in Map");
                Edit(d, "Alpha Route", "OK");
            });
            Press("editRoute");
            Assert.Equal("3 Points  Route Length : 2.92km", property);
            Assert.Equal(3, points);
            Assert.Equal(35.685, (double)Ui.Field(Map, "centerLat"), 6);
            Assert.Equal(139.69, (double)Ui.Field(Map, "centerLon"), 6);
            // Renamed Alpha Route, it sorts first, so the renamed route is now at index 0.
            Assert.Equal("Alpha Route", Data.Routes[0].Name);

            Ui.OnNextDialog(d => Edit(d, "Other", "Cancel"));
            Press("editRoute");
            Assert.Equal("Alpha Route", Data.Routes[0].Name);

            // The selection followed the route to index 0, so this deletes Alpha Route and leaves
            // Beta Route first.
            Press("deleteRoute");
            Assert.Equal("Beta Route", Data.Routes[0].Name);
            List("bufferRoute").SelectedIndex = 1;
            // Copying buffer route 1 (Zeta Route) gives the file back both of its original route
            // names, in sorted order.
            Press("copyRoute");
            Assert.Equal(new[] { "Beta Route", "Zeta Route" }, new[] { Data.Routes[0].Name, Data.Routes[1].Name });
        }

        /// <summary>
        /// Track dialogs are not modal. A double-click adds one to the editor's trackDialogs list
        /// and returns straight away, so the test takes the newest dialog from the end of that list
        /// and drives it directly.
        /// </summary>
        TrackDialog OpenTrack(string list, int index)
        {
            List(list).SelectedIndex = index;
            Ui.Raise(List(list), "OnDoubleClick", EventArgs.Empty);
            List<TrackDialog> dialogs = (List<TrackDialog>)Ui.Field(Editor, "trackDialogs");
            return dialogs[dialogs.Count - 1];
        }

        [Fact]
        public void TrackDialog_OkMakesOneUndoStepAndCancelRestoresTheTrack()
        {
            GpxTrack later = Data.Tracks[1];
            TrackDialog dialog = OpenTrack("targetTrack", 1);
            Ui.Find<ListBox>(dialog, "listBox_trackPoint").SelectedIndex = 1;
            Ui.Find<Button>(dialog, "button_deletePoint").PerformClick();
            Assert.Equal(2, Data.Tracks[1].Points.Count);
            Ui.Click(dialog, "Cancel");
            Assert.Equal(3, Data.Tracks[1].Points.Count);
            Assert.False(Data.UndoAble);

            dialog = OpenTrack("targetTrack", 1);
            Ui.Find<ListBox>(dialog, "listBox_trackPoint").SelectedIndex = 1;
            Ui.Find<Button>(dialog, "button_deletePoint").PerformClick();
            // OK after a point deletion and a rename records a single undo step. One Undo restores
            // both the name and the 3 points and leaves nothing more to undo, and Redo applies
            // both again.
            Edit(dialog, "Walk", "OK");

            Assert.Equal("Walk", Data.Tracks[1].Name);
            Assert.Equal(2, Data.Tracks[1].Points.Count);
            Ui.Menu(Editor, "Edit", "Undo");
            Assert.False(Data.UndoAble);
            Assert.Equal("Later", Data.Tracks[1].Name);
            Assert.Equal(3, Data.Tracks[1].Points.Count);
            Ui.Menu(Editor, "Edit", "Redo");
            Assert.Equal("Walk", Data.Tracks[1].Name);
        }

        [Fact]
        public void Tracks_ViewABufferOneDeleteCopyAndRenameInTimeOrder()
        {
            // A buffer track opens as a view only: the point delete button is hidden and the name
            // box is disabled.
            TrackDialog view = OpenTrack("bufferTrack", 0);
            Assert.False(Ui.Find<Button>(view, "button_deletePoint").Visible);
            Assert.False(Ui.Find<TextBox>(view, "textBox_name").Enabled);
            Ui.Click(view, "OK");

            List("targetTrack").SelectedIndex = 0;
            Press("deleteTrack");
            Assert.Equal("Later", Data.Tracks[0].Name);
            // The copied buffer track Earlier sorts ahead of Later by start time.
            Press("copyTrack");
            Assert.Equal("Earlier", Data.Tracks[0].Name);

            // Rename gives the file's tracks ACTIVE LOG names numbered in their time order. The
            // buffer's own track keeps its name because the copy is a separate object.
            Press("renameTrack");
            Assert.Equal(new[] { "ACTIVE LOG", "ACTIVE LOG 001" }, new[] { Data.Tracks[0].Name, Data.Tracks[1].Name });
            Assert.Equal("Earlier", Map.GpxBuffer.Tracks[0].Name);
        }
    }
}
