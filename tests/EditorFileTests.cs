/*
 * Drives the real editor and map windows through the File menu, using the EditorTest base members
 * and the Ui helpers. A reply for a file or message dialog is given with Ui.Answer before the menu
 * item that opens that dialog. Ui.OnNextDialog instead runs code inside the next form that opens.
 * Each test writes its files under Dir and then checks list contents, window titles, the map's
 * data and the bytes of saved files.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace GpxEditor.Tests
{
    public class EditorFileTests : EditorTest
    {
        [Fact]
        public void Start_RestoresTheSettingsThatQuitSaves()
        {
            // The settings file is written here before Start, so the editor can pick it up at
            // launch. Quit is expected to rewrite it at the same path.
            string path = Path.Combine(Dir, "VELLEREL", "GpxEditor", "GpxEditorSettings.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            GpxEditorSettings settings = new GpxEditorSettings();
            settings.mainFormX = 200;
            // The test expects a stored scale of 0.2 to appear as "500" in the scale box and to be
            // saved back unchanged.
            settings.mapViewScale = 0.2;
            settings.mapViewTrackDisplay = false;
            using (FileStream fs = new FileStream(path, FileMode.Create)) new XmlSerializer(typeof(GpxEditorSettings)).Serialize(fs, settings);

            Start();

            Assert.True(Map.Visible);
            Assert.Equal("500", Ui.Find<ComboBox>(Map, "comboBox_scale").Text);
            Assert.False(Ui.Find<CheckBox>(Map, "checkBox_tracks").Checked);
            Assert.Equal("Edit Target", Ui.Find<GroupBox>(Editor, "groupBox8").Text);
            Assert.Equal(200, Editor.Bounds.X);
            // Unchecking waypoints after Start makes the file on disk differ from what was written
            // above, which proves Quit writes it again.
            Ui.Find<CheckBox>(Map, "checkBox_wayPoints").Checked = false;
            Ui.Menu(Editor, "File", "Quit(X)");

            Assert.True(Editor.IsDisposed);
            using (FileStream fs = new FileStream(path, FileMode.Open)) settings = (GpxEditorSettings)new XmlSerializer(typeof(GpxEditorSettings)).Deserialize(fs);
            Assert.False(settings.mapViewWaypointDisplay);
            Assert.False(settings.mapViewTrackDisplay);
            Assert.Equal(0.2, settings.mapViewScale);
        }

        [Fact]
        public void Open_FillsTheEditTargetListsAndTheMap()
        {
            Start();

            Open(Ui.Data("sample.gpx"));

            Assert.Equal("Alpha", ((GpxWayPoint)List("targetWayPoint").Items[0]).Name);
            Assert.Equal("Beta Route", ((GpxRoute)List("targetRoute").Items[0]).Name);
            Assert.Equal("Earlier", ((GpxTrack)List("targetTrack").Items[0]).Name);
            // Assert.Same checks that the map holds the editor's own GpxData instance, not a copy.
            Assert.Same(Data, Map.GpxData);
            Assert.Equal("sample.gpx - GpxEditor", Editor.Text);
        }

        [Fact]
        public void Open_OfAFileThatEndsTooSoonSaysSoAndLeavesAnEmptyTarget()
        {
            string path = Path.Combine(Dir, "cut.gpx");
            // Keeping only the first 600 characters of the sample gives XML that ends partway
            // through.
            File.WriteAllText(path, File.ReadAllText(Ui.Data("sample.gpx")).Substring(0, 600));
            Start();
            // The sample is opened first, so the test can show that a failed Open leaves the
            // target empty instead of keeping the previous data.
            Open(Ui.Data("sample.gpx"));

            // Two replies are given: the file path for the Open dialog, then OK for the error
            // message that follows.
            Ui.Answer("Open", path, "OK");
            Ui.Menu(Editor, "File", "Open");

            Assert.False(Editor.IsDisposed);
            Assert.Equal("GpxEditor", Editor.Text);
            Assert.Empty(List("targetWayPoint").Items);
            Assert.Empty(Data.Tracks);
        }

        [Fact]
        public void SaveAsAndSave_WriteGpxWithoutBomAndWithNewBounds()
        {
            string path = Path.Combine(Dir, "saved.gpx");
            Start();
            Editor.AddWayPoint(35.5, 139.5, false);
            // Before the first save, the title has no dash. Once a file name is known, the title
            // reads "name - GpxEditor", with "(*)" after the name while there are unsaved edits.
            Assert.Equal("Untitled(*) GpxEditor", Editor.Text);

            Ui.Answer("Save", path);
            Ui.Menu(Editor, "File", "Save As");
            Assert.Equal("saved.gpx - GpxEditor", Editor.Text);
            Editor.AddWayPoint(35.75, 139.25, false);
            Assert.Equal("saved.gpx(*) - GpxEditor", Editor.Text);
            Ui.Menu(Editor, "File", "Save");

            // A first byte of '<' means the file starts with the XML text, with no UTF-8 byte
            // order mark in front.
            Assert.Equal((byte)'<', File.ReadAllBytes(path)[0]);
            GpxData saved = GpxDataTests.Read(path);
            Assert.Equal(2, saved.WayPoints.Count);
            // The metadata bounds are recomputed on Save. The later point gives the largest
            // latitude, 35.75, and the smallest longitude, 139.25, both written with seven
            // decimals.
            Assert.Equal("35.7500000", saved.Metadata.MaxLat);
            Assert.Equal("139.2500000", saved.Metadata.MinLon);
            Assert.Equal("saved.gpx - GpxEditor", Editor.Text);

            // A save that fails keeps the edits unsaved and the program running.
            Editor.AddWayPoint(35.25, 139.25, false);
            File.Delete(path);
            // A directory now sits at the file's path, so the write fails. The queued OK then
            // dismisses the error message.
            Directory.CreateDirectory(path);
            Ui.Answer("OK");
            Ui.Menu(Editor, "File", "Save");
            Assert.Equal("saved.gpx(*) - GpxEditor", Editor.Text);
        }

        [Fact]
        public void SaveCsv_WritesOneShiftJisRowPerWayPoint()
        {
            string path = Path.Combine(Dir, "poi.csv");
            Start();
            Open(Ui.Data("sample.gpx"));

            // The callback runs inside the CSV options dialog. Its Save answer is queued for the
            // save-file dialog that opens after OK.
            Ui.OnNextDialog(dialog =>
            {
                Ui.Find<NumericUpDown>(dialog, "numericUpDown_speed").Value = 60;
                Ui.Find<CheckBox>(dialog, "checkBox_addComment").Checked = true;
                Ui.Answer("Save", path);
                Ui.Click(dialog, "OK");
            });
            Ui.Menu(Editor, "File", "Save CSV for CustomPOI");

            // Each waypoint gives one row: longitude, latitude, the name with "@" and the speed
            // appended, then the comment, ending in a bare "\n". For example, Alpha at
            // 35.685/139.69 gives 139.6900000,35.6850000,"Alpha@60","First".
            string expected = "139.6900000,35.6850000,\"Alpha@60\",\"First\"\n139.6917000,35.6896000,\"東京@60\",\"都庁\"\n";
            Assert.Equal(Encoding.GetEncoding("shift_jis").GetBytes(expected), File.ReadAllBytes(path));
        }

        [Fact]
        public void Load_FillsTheLoadBufferListsAndTheMap()
        {
            Start();

            // Load also uses an Open file dialog, but it fills the load buffer instead of the edit
            // target.
            Ui.Answer("Open", Ui.Data("sample.gpx"));
            Ui.Menu(Editor, "File", "Load");

            Assert.Equal(2, List("bufferWayPoint").Items.Count);
            Assert.Equal(2, List("bufferRoute").Items.Count);
            Assert.Equal("Earlier", ((GpxTrack)List("bufferTrack").Items[0]).Name);
            Assert.Equal(2, Map.GpxBuffer.Tracks.Count);
            // The edit target stays empty, so Load does not touch it.
            Assert.Empty(List("targetWayPoint").Items);
        }

        [Fact]
        public void NewAndQuit_AskFirstWhenThereAreUnsavedEdits()
        {
            Start();
            Editor.AddWayPoint(35.5, 139.5, false);

            // Cancel on the unsaved-edits question stops both New and Quit and keeps the edits.
            Ui.Answer("Cancel");
            Ui.Menu(Editor, "File", "New");
            Assert.Single(List("targetWayPoint").Items);
            Ui.Answer("Cancel");
            Ui.Menu(Editor, "File", "Quit(X)");
            Assert.False(Editor.IsDisposed);

            // No discards the edits and goes on with New, leaving an empty target and the plain
            // title.
            Ui.Answer("No");
            Ui.Menu(Editor, "File", "New");
            Assert.Empty(List("targetWayPoint").Items);
            Assert.Equal("GpxEditor", Editor.Text);
        }
    }
}
