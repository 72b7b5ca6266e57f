/*
 * Starts the program by running the main editor window until it closes.
 */
using System;
using System.Windows.Forms;

namespace GpxEditor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new GpxEditorForm());
		}
	}
}
