using System;
using System.IO;
using System.Windows.Forms;

namespace GpxEditor.Tests
{
    /// <summary>
    /// Starts the program's main window with its own settings folder and a work folder, and
    /// quits it afterwards, answering No to the unsaved-edits question.
    /// </summary>
    public abstract class EditorTest : IDisposable
    {
        protected readonly string Dir;
        protected GpxEditorForm Editor;

        protected EditorTest()
        {
            Dir = Path.Combine(Path.GetTempPath(), "gpxeditor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Dir);
            // Mono's file dialogs fall back to the desktop folder when the last folder that they
            // remember in ~/.mono is gone; a missing one would stop the test at a message box.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Dir);
        }

        protected void Start()
        {
            Editor = new GpxEditorForm();
            Editor.Show();
            Application.DoEvents();
        }

        protected void Open(string path)
        {
            Ui.Answer("Open", path);
            Ui.Menu(Editor, "File", "Open");
        }

        protected ListBox List(string name)
        {
            return Ui.Find<ListBox>(Editor, "listBox_" + name);
        }

        protected void Press(string button)
        {
            Button b = Ui.Find<Button>(Editor, "button_" + button);
            TabPage page = (TabPage)b.Parent;
            ((TabControl)page.Parent).SelectedTab = page;
            b.PerformClick();
        }

        protected MapViewForm Map
        {
            get { return (MapViewForm)Ui.Field(Editor, "mapView"); }
        }

        protected GpxData Data
        {
            get { return (GpxData)Ui.Field(Editor, "gpxData"); }
        }

        public void Dispose()
        {
            Ui.StopWaiting();
            if (Editor != null && !Editor.IsDisposed)
            {
                if (Editor.Text.Contains("(*)")) Ui.Answer("No");
                Editor.Close();
            }
            Directory.Delete(Dir, true);
        }
    }
}
