/*
 * Tests the map view window opened over sample.gpx. The tests read MapViewForm's private fields:
 * the centerLat and centerLon values, draggingItem, and hitInfos, which holds one PointInfo with
 * screen X and Y for each drawn item. They cover the scale buttons, held arrow scrolling,
 * dragging, the layer check boxes and adding a way point from the map's menu.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace GpxEditor.Tests
{
    public class MapViewTests : EditorTest
    {
        public MapViewTests()
        {
            Start();
            Open(Ui.Data("sample.gpx"));
        }

        double Center(string name)
        {
            return (double)Ui.Field(Map, name);
        }

        /// <summary>
        /// Searches hitInfos by reference. A null result means the item is not drawn.
        /// </summary>
        PointInfo HitInfo(object item)
        {
            foreach (PointInfo pi in (ArrayList)Ui.Field(Map, "hitInfos"))
            {
                if (pi.Item == item) return pi;
            }
            return null;
        }

        /// <summary>
        /// MouseEventArgs takes whole pixels, so fractional positions are truncated.
        /// </summary>
        static MouseEventArgs Mouse(float x, float y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, (int)x, (int)y, 0);
        }

        [Fact]
        public void ScaleButtons_StepThroughTheScaleList()
        {
            ComboBox scale = Ui.Find<ComboBox>(Map, "comboBox_scale");
            // The scale starts at 1000. + steps down to 700, and two presses of - go from 700
            // through 1000 to 1500.
            Assert.Equal("1000", scale.Text);

            Ui.Click(Map, "+");
            Assert.Equal("700", scale.Text);
            Ui.Click(Map, "-");
            Ui.Click(Map, "-");
            Assert.Equal("1500", scale.Text);
        }

        [Fact]
        public void ArrowButton_ScrollsWhileHeld()
        {
            Button left = Ui.Find<Button>(Map, "button_left");
            double lon = Center("centerLon");

            // The button is held for 350 ms while Wait pumps events so that scroll steps can run.
            // Waiting another 250 ms after release checks that scrolling stops and that latitude
            // is unchanged.
            Ui.Raise(left, "OnMouseDown", Mouse(1, 1));
            Ui.Wait(350);
            Ui.Raise(left, "OnMouseUp", Mouse(1, 1));
            double scrolled = Center("centerLon");
            Ui.Wait(250);

            Assert.True(scrolled < lon - 0.001);
            Assert.Equal(scrolled, Center("centerLon"));
            Assert.Equal(35.6896, Center("centerLat"));
        }

        [Fact]
        public void Drag_PansAndMouseDownHitsTheWayPointUnderIt()
        {
            PictureBox canvas = Ui.Find<PictureBox>(Map, "pictureBox_mainCanvas");
            GpxWayPoint alpha = Data.WayPoints[0];
            PointInfo pi = HitInfo(alpha);

            // A press 1 pixel off Alpha's drawn position still hits it. Moving 50 pixels right
            // shifts Alpha's drawn position by 50 and leaves its Y unchanged.
            Ui.Raise(canvas, "OnMouseDown", Mouse(pi.X + 1, pi.Y));
            Assert.Same(alpha, Ui.Field(Map, "draggingItem"));
            Ui.Raise(canvas, "OnMouseMove", Mouse(pi.X + 51, pi.Y));
            Ui.Raise(canvas, "OnMouseUp", Mouse(pi.X + 51, pi.Y));

            Assert.Equal(50, HitInfo(alpha).X - pi.X, 0);
            Assert.Equal(pi.Y, HitInfo(alpha).Y, 0);
        }

        [Fact]
        public void LayerCheckBoxes_ShowAndHideTheirItems()
        {
            // Unchecking the way point layer removes only the way points from hitInfos. Routes
            // stay drawn.
            Ui.Find<CheckBox>(Map, "checkBox_wayPoints").Checked = false;
            Assert.Null(HitInfo(Data.WayPoints[0]));
            Assert.NotNull(HitInfo(Data.Routes[0]));

            Ui.Find<CheckBox>(Map, "checkBox_wayPoints").Checked = true;
            Assert.NotNull(HitInfo(Data.WayPoints[0]));
        }

        [Fact]
        public void AddWayPoint_AddsTheDialogsWayPointToTheEditedFile()
        {
            double lat = 0;
            Ui.OnNextDialog(d =>
            {
                Ui.Find<TextBox>(d, "textBox_name").Text = "Bravo";
                Ui.Find<TextBox>(d, "textBox_lat").Text = "35.7";
                // Show in Map recenters the map on the typed latitude while the dialog is still
                // open.
                Ui.Click(d, "Show in Map");
                lat = Center("centerLat");
                Ui.Click(d, "OK");
            });
            ((ToolStripMenuItem)Ui.Field(Map, "addWayPointToolStripMenuItem")).PerformClick();

            Assert.Equal(35.7, lat);
            // Bravo sorts after Alpha to index 1, is drawn on the map and marks the editor title
            // as unsaved.
            Assert.Equal("Bravo", Data.WayPoints[1].Name);
            Assert.Equal("35.7", Data.WayPoints[1].Lat);
            Assert.NotNull(HitInfo(Data.WayPoints[1]));
            Assert.Contains("(*)", Editor.Text);
        }
    }
}
