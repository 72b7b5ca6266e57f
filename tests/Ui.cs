using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GpxEditor.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: menus, buttons, and the modal dialogs,
    /// message boxes and file dialogs that a click opens.
    /// </summary>
    static class Ui
    {
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        /// <summary>
        /// Runs act on the next window that opens, from inside the modal loop that shows it.
        /// </summary>
        static List<Timer> waiting = new List<Timer>();

        public static void StopWaiting()
        {
            foreach (Timer t in waiting) t.Dispose();
            waiting.Clear();
        }

        public static void OnNextDialog(Action<Form> act)
        {
            List<Form> before = new List<Form>();
            foreach (Form f in Application.OpenForms) before.Add(f);
            Timer timer = new Timer();
            waiting.Add(timer);
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (before.Contains(f) || !f.Visible) continue;
                    timer.Stop();
                    timer.Dispose();
                    act(f);
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next dialog with a button, typing a file name first where one is given,
        /// and the dialog after it with a second button where one is given.
        /// </summary>
        public static void Answer(string button, string fileName = null, string nextButton = null)
        {
            OnNextDialog(dialog =>
            {
                if (nextButton != null) Answer(nextButton);
                if (fileName != null)
                {
                    foreach (Control c in dialog.Controls)
                    {
                        ComboBox box = c as ComboBox;
                        if (box != null && c.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = fileName;
                    }
                }
                Click(dialog, button);
            });
        }

        public static bool Click(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Visible && c.Text.Replace("&", "") == text)
                {
                    ((Button)c).PerformClick();
                    return true;
                }
                if (Click(c, text)) return true;
            }
            return false;
        }

        public static void Menu(Form form, string menu, string item)
        {
            foreach (ToolStripMenuItem m in form.MainMenuStrip.Items)
            {
                if (m.Text.Replace("&", "") != menu) continue;
                foreach (ToolStripItem i in m.DropDownItems)
                {
                    if (i.Text.Replace("&", "") != item) continue;
                    i.PerformClick();
                    return;
                }
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Raises a control's own mouse or double-click event, as the window system does.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public static void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end) Application.DoEvents();
        }
    }
}
