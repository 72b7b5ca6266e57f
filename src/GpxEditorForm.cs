/*
 * Main window of a GPX editor that holds two data sets: an editable target (gpxData) shown in the
 * left list boxes, and a load buffer (gpxBuffer) shown on the right, from which waypoints, routes
 * and tracks are copied into the target. Each edit calls a GpxData method. The affected list is
 * then rebuilt from the same list so list indexes match data indexes, updateControls refreshes the
 * title and menus, and the shared MapViewForm redraws. Tracks are edited in modeless TrackDialog
 * windows; while one is open, gpxData.Tracks is expected to hold its NewTrack, and OrgTrack keeps
 * the original. Window positions and the last used directory are read from an XML settings file in
 * the constructor and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GpxEditor
{
	/// <summary>
	/// Owns the map view, the item dialogs and every open track dialog, and routes all edits of the
	/// target through GpxData.
	/// </summary>
	public class GpxEditorForm : Form
	{
		//------------------------------------------------------------------------
		// Controls Variables
		//------------------------------------------------------------------------
		private bool isSaveAsDone = true;
		/// <summary>
		/// Full path of the XML settings file under the user's application data folder; set once in
		/// the constructor.
		/// </summary>
		private string settingsPath;
		/// <summary>
		/// Deserialized settings, or a fresh default object when loading failed; updated in place
		/// and serialized on close.
		/// </summary>
		private GpxEditorSettings settings;
		/// <summary>
		/// Path of the file the target was loaded from or saved to; an empty string means an
		/// untitled target, which disables Save and changes how the file dialogs are seeded.
		/// </summary>
		private string targetPath;
		/// <summary>
		/// Data being edited; resetTarget replaces it with an empty GpxData rather than null.
		/// </summary>
		private GpxData gpxData;
		/// <summary>
		/// Buffer loaded for copying from; null until a Load succeeds, and reset to null before
		/// each Load.
		/// </summary>
		private GpxData gpxBuffer;
		private MapViewForm mapView;
		private WayPointDialog wayPointDialog;
		private RouteDialog routeDialog;
		/// <summary>
		/// The first track dialog opened while none were open; its position is written to the
		/// settings on close.
		/// </summary>
		private TrackDialog trackDialog;
		/// <summary>
		/// Every open track dialog; each is removed by dlg_OnTrackDialogClosing or cleared by
		/// closeAllTrackDialogs.
		/// </summary>
		private List<TrackDialog> trackDialogs;
		private PoiSettingDialog poiSettingDialog;

		//------------------------------------------------------------------------
		// Constructor
		//------------------------------------------------------------------------
		public GpxEditorForm()
		{
			//--- Initialize Components
			InitializeComponent();
			// The map view must exist before resetTarget and resetBuffer, because both assign its
			// GpxData or GpxBuffer.
			mapView = new MapViewForm(this);
			resetTarget();
			resetBuffer();
			mapView.Show();
			wayPointDialog = new WayPointDialog();
			routeDialog = new RouteDialog();
			trackDialog = null;
			trackDialogs = new List<TrackDialog>();
			poiSettingDialog = new PoiSettingDialog();

			//--- Load Settings
			bool isSettingsLoadOk = false;
			// The settings file sits in a fixed subfolder named after the product, below the
			// roaming application data folder.
			settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			settingsPath = settingsPath + "\\VELLEREL\\" + Application.ProductName + "\\GpxEditorSettings.xml";
			try
			{
				// FileMode.Open throws when the file does not exist, so a first run falls into the
				// catch below.
				using (FileStream fs = new FileStream(settingsPath, FileMode.Open))
				{
					XmlSerializer xs = new XmlSerializer(typeof(GpxEditorSettings));
					settings = (GpxEditorSettings)xs.Deserialize(fs);
					fs.Close();
				}
				isSettingsLoadOk = true;
			}
			catch
			{
				// Any failure, including a missing file or XML that does not deserialize, gives
				// default settings, and the saved window positions are then not applied.
				settings = new GpxEditorSettings();
			}

			//--- Update Forms Bounds
			if (isSettingsLoadOk)
			{
				// Restores the main window's position and size exactly as saved on the last close.
				Rectangle bounds = new Rectangle(settings.mainFormX, settings.mainFormY,
													settings.mainFormWidth, settings.mainFormHeight);
				this.Bounds = bounds;
				this.Update();
				mapView.SetSettings(settings);

				// Only the saved position of the waypoint dialog is used; its width and height
				// stay as the dialog defines them.
				bounds = new Rectangle(settings.wayPointDialogX, settings.wayPointDialogY,
										wayPointDialog.Bounds.Width, wayPointDialog.Bounds.Height);
				wayPointDialog.Bounds = bounds;
				wayPointDialog.Update();

				bounds = new Rectangle(settings.routeDialogX, settings.routeDialogY,
											routeDialog.Bounds.Width, routeDialog.Bounds.Height);
				routeDialog.Bounds = bounds;
				routeDialog.Update();
			}
		}

		/// <summary>
		/// Lets the user save or cancel unsaved changes first. Then it stores window positions,
		/// closes the map view and closes every track dialog.
		/// </summary>
		private void GpxEditorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!isResetOk())
			{
				e.Cancel = true;
				return;
			}

			//--- Save Settings
			try
			{
				//--- Forms Positions and Size
				settings.mainFormX = Bounds.X;
				settings.mainFormY = Bounds.Y;
				settings.mainFormWidth = Bounds.Width;
				settings.mainFormHeight = Bounds.Height;
				// The map view writes its own window state into the same settings object before it
				// is serialized.
				mapView.UpdateSettings(settings);

				settings.wayPointDialogX = wayPointDialog.Bounds.X;
				settings.wayPointDialogY = wayPointDialog.Bounds.Y;

				settings.routeDialogX = routeDialog.Bounds.X;
				settings.routeDialogY = routeDialog.Bounds.Y;

				// trackDialog stays null until a track dialog has been opened, and then the
				// position loaded at startup is written back unchanged.
				if (trackDialog != null)
				{
					settings.trackDialogX = trackDialog.Bounds.X;
					settings.trackDialogY = trackDialog.Bounds.Y;
				}

				//--- Save Settings
				if (!Directory.Exists(Path.GetDirectoryName(settingsPath)))
				{
					// Creates the product folder on first save, since FileStream cannot create
					// missing directories.
					Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));
				}
				// FileMode.Create truncates an existing file. Any error in this block is swallowed
				// so that a settings problem cannot block closing.
				FileStream fs = new FileStream(settingsPath, FileMode.Create, FileAccess.Write);
				XmlSerializer xs = new XmlSerializer(typeof(GpxEditorSettings));
				xs.Serialize(fs, settings);
				fs.Close();
			}
			catch
			{
			}
			try
			{
				// Exceptions from closing the map view are ignored so that the track dialogs below
				// are still closed.
				mapView.Close();
			}
			catch
			{
			}
			//--- Close Each Track Dialog
			closeAllTrackDialogs();
		}

		//------------------------------------------------------------------------
		// Child Forms Closing
		//------------------------------------------------------------------------
		private void closeAllTrackDialogs()
		{
			// Snapshot of the list: when a closing dialog raises OnTrackDialogClosing,
			// dlg_OnTrackDialogClosing removes it from trackDialogs, which would break an
			// enumeration over the live list.
			List<TrackDialog> tempList = new List<TrackDialog>();
			foreach (TrackDialog dlg in trackDialogs)
			{
				tempList.Add(dlg);
			}
			foreach (TrackDialog dlg in tempList)
			{
				dlg.CancelClose();
			}
			// Empties the list even for dialogs whose closing handler did not remove them.
			trackDialogs.Clear();
		}

		//------------------------------------------------------------------------
		// Load and Save
		//------------------------------------------------------------------------
		private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (isResetOk())
			{
				resetTarget();
			}
		}

		/// <summary>
		/// Returns true when the target may be discarded. UndoAble serves as the unsaved-changes
		/// flag, so an unmodified target passes without a prompt.
		/// </summary>
		private bool isResetOk()
		{
			if (gpxData == null) return true;
			if (!gpxData.UndoAble) return true;

			// Yes saves through Save As, No discards the changes, and Cancel or closing the box
			// keeps them and returns false.
			DialogResult retVal = MessageBox.Show("ファイルは変更されています。保存しますか？", "警告", MessageBoxButtons.YesNoCancel);
			if (retVal == DialogResult.Yes)
			{
				saveAsToolStripMenuItem_Click(this, null);
				// isSaveAsDone is false if the user cancelled the file dialog or if edits are
				// still undoable after the save attempt.
				return isSaveAsDone;
			}
			return (retVal == DialogResult.No);
		}

		/// <summary>
		/// Clears the target lists and disables buttons that need a selection. It then installs an
		/// empty GpxData, shares it with the map view and refreshes the title and menus.
		/// </summary>
		private void resetTarget()
		{
			listBox_targetWayPoint.Items.Clear();
			listBox_targetRoute.Items.Clear();
			listBox_targetTrack.Items.Clear();
			button_deleteWayPoint.Enabled = false;
			button_deleteRoute.Enabled = false;
			button_deleteTrack.Enabled = false;
			button_editWayPoint.Enabled = false;
			button_editRoute.Enabled = false;
			button_editTrack.Enabled = false;

			targetPath = "";
			gpxData = new GpxData();
			mapView.GpxData = gpxData;
			updateControls();
		}

		/// <summary>
		/// Builds the title and menu state from targetPath and UndoAble. For example, a path ending
		/// in trip.gpx with undoable edits gives "trip.gpx(*) - GpxEditor" and enables Save. An
		/// untitled target always has Save disabled and needs Save As.
		/// </summary>
		private void updateControls()
		{
			if (gpxData == null)
			{
				Text = "GpxEditor";
				saveToolStripMenuItem.Enabled = false;
				saveAsToolStripMenuItem.Enabled = false;
				saveCSVForCustomPOIToolStripMenuItem.Enabled = false;
			}
			else
			{
				if (targetPath.Length > 0)
				{
					string filename = Path.GetFileName(targetPath);
					if (gpxData.UndoAble)
					{
						Text = filename + "(*) - GpxEditor";
						saveToolStripMenuItem.Enabled = true;
					}
					else
					{
						Text = filename + " - GpxEditor";
						saveToolStripMenuItem.Enabled = false;
					}
				}
				else
				{
					if (gpxData.UndoAble)
					{
						Text = "Untitled(*) GpxEditor";
					}
					else
					{
						Text = "GpxEditor";
					}
					saveToolStripMenuItem.Enabled = false;
				}
				saveAsToolStripMenuItem.Enabled = true;
				// CSV export is offered only when the target has at least one waypoint.
				saveCSVForCustomPOIToolStripMenuItem.Enabled = (gpxData.WayPoints.Count > 0);
			}
			// The Edit menu is also refreshed when it opens, in
			// editToolStripMenuItem_DropDownOpening.
			undoToolStripMenuItem.Enabled = gpxData.UndoAble;
			redoToolStripMenuItem.Enabled = gpxData.RedoAble;
		}

		/// <summary>
		/// Clears the buffer lists and copy buttons and detaches the buffer from the map view.
		/// </summary>
		private void resetBuffer()
		{
			listBox_bufferWayPoint.Items.Clear();
			listBox_bufferRoute.Items.Clear();
			listBox_bufferTrack.Items.Clear();
			button_copyWayPoint.Enabled = false;
			button_copyRoute.Enabled = false;
			button_copyTrack.Enabled = false;

			gpxBuffer = null;
			mapView.GpxBuffer = gpxBuffer;
		}

		/// <summary>
		/// Asks about unsaved changes, lets the user pick a GPX file, and reads it into a new
		/// target; the starting folder comes from the last used directory.
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (!isResetOk()) return;

			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "GPS eXchange File (*.gpx)|*.gpx|All Files (*.*)|*.*";
			dlg.FileName = "";
			if (settings.loadSaveDirectory.Length > 0)
			{
				dlg.InitialDirectory = settings.loadSaveDirectory;
			}
			if (dlg.ShowDialog() != DialogResult.OK) return;

			// The chosen folder is stored even when reading fails, so the next dialog starts
			// there.
			settings.loadSaveDirectory = Path.GetDirectoryName(dlg.FileName);
			resetTarget();
			// Open track dialogs refer to tracks of the data being replaced, so they are closed
			// before the new file is read.
			closeAllTrackDialogs();

			targetPath = dlg.FileName;
			// A file that cannot be read or parsed leaves an empty, untitled target.
			try
			{
				using (XmlTextReader xr = new XmlTextReader(new StreamReader(targetPath, System.Text.Encoding.UTF8)))
				{
					// With no resolver, the reader does not fetch external resources such as DTDs
					// referenced by the file.
					xr.XmlResolver = null;
					// A new GpxData is read into, so the catch below can drop a partly read object
					// by calling resetTarget again.
					gpxData = new GpxData();
					gpxData.Read(xr);
					xr.Close();
				}
			}
			catch
			{
				MessageBox.Show("GPXファイルの読み込みに失敗しました。", "エラー", MessageBoxButtons.OK);
				// resetTarget also clears targetPath, which was set to the failed file just above.
				resetTarget();
				return;
			}

			updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
			updateListBox(listBox_targetRoute, gpxData.Routes);
			updateListBox(listBox_targetTrack, gpxData.Tracks);
			// The map view gets the new object, because gpxData was replaced after resetTarget
			// shared the earlier one.
			mapView.GpxData = gpxData;
			updateControls();
		}

		/// <summary>
		/// Fills a list box with the items as GpxItem objects, which listBox_DrawItem draws through
		/// ListItem(), and leaves nothing selected. The three overloads differ only in element
		/// type.
		/// </summary>
		private static void updateListBox(ListBox listBox, List<GpxWayPoint> items)
		{
			listBox.BeginUpdate();
			listBox.Items.Clear();
			foreach (GpxItem item in items)
			{
				listBox.Items.Add(item);
			}
			listBox.SelectedIndex = -1;
			listBox.EndUpdate();
		}

		private static void updateListBox(ListBox listBox, List<GpxRoute> items)
		{
			listBox.BeginUpdate();
			listBox.Items.Clear();
			foreach (GpxItem item in items)
			{
				listBox.Items.Add(item);
			}
			listBox.SelectedIndex = -1;
			listBox.EndUpdate();
		}

		private static void updateListBox(ListBox listBox, List<GpxTrack> items)
		{
			listBox.BeginUpdate();
			listBox.Items.Clear();
			foreach (GpxItem item in items)
			{
				listBox.Items.Add(item);
			}
			listBox.SelectedIndex = -1;
			listBox.EndUpdate();
		}

		/// <summary>
		/// Writes the target to targetPath as UTF-8. Tracks in open dialogs are swapped to their
		/// originals for the write and swapped back afterward.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (gpxData == null) return;

			//--- トラックに修正があれば反映
			foreach (TrackDialog dlg in trackDialogs)
			{
				// Replaces each open dialog's working copy with its original, so the file holds
				// only committed track edits.
				for (int i = 0; i < gpxData.Tracks.Count; i++)
				{
					if (gpxData.Tracks[i] == dlg.NewTrack)
					{
						gpxData.Tracks[i] = dlg.OrgTrack;
						break;
					}
				}
			}

			// UTF8Encoding(false) writes no byte order mark.
			Encoding enc = new UTF8Encoding(false);
			// A failure is reported, and the tracks below are still swapped back.
			try
			{
				using (StreamWriter sw = new StreamWriter(targetPath, false, enc))
				{
					// The latitude and longitude limits are recomputed from the current data just
					// before writing.
					gpxData.UpdateLatLonLimit();
					gpxData.Write(sw);
					sw.Close();
				}
			}
			catch
			{
				MessageBox.Show("GPXファイルの保存に失敗しました。", "エラー", MessageBoxButtons.OK);
			}

			//--- トラックを戻す
			foreach (TrackDialog dlg in trackDialogs)
			{
				// Puts the working copies back so the open dialogs keep editing the objects they
				// hold.
				for (int i = 0; i < gpxData.Tracks.Count; i++)
				{
					if (gpxData.Tracks[i] == dlg.OrgTrack)
					{
						gpxData.Tracks[i] = dlg.NewTrack;
						break;
					}
				}
			}

			// After a successful Write the title drops its (*) marker when UndoAble is false.
			updateControls();
		}

		/// <summary>
		/// Asks for a file name, makes it the target path, and saves through the Save handler.
		/// isSaveAsDone tells isResetOk whether the save went through.
		/// </summary>
		private void saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Cleared first so that cancelling the dialog, or having no data, counts as not saved.
			isSaveAsDone = false;
			if (gpxData == null) return;

			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "GPS eXchange File (*.gpx)|*.gpx|All Files (*.*)|*.*";
			if (targetPath.Length > 0)
			{
				// An existing target path is offered as the default name; only an untitled target
				// uses the last directory.
				dlg.FileName = targetPath;
			}
			else
			{
				dlg.FileName = "";
				if (settings.loadSaveDirectory.Length > 0)
				{
					dlg.InitialDirectory = settings.loadSaveDirectory;
				}
			}
			if (dlg.ShowDialog() != DialogResult.OK) return;

			settings.loadSaveDirectory = Path.GetDirectoryName(dlg.FileName);
			targetPath = dlg.FileName;
			// The actual write uses targetPath, which is already switched to the new name even if
			// the write fails.
			saveToolStripMenuItem_Click(sender, e);
			// A save that fails before Write completes leaves the edits undoable, so isResetOk
			// does not discard them.
			isSaveAsDone = !gpxData.UndoAble;
		}

		/// <summary>
		/// Loads a GPX file into the copy buffer, not the target. The buffer is cleared before the
		/// dialog, so cancelling leaves it empty.
		/// </summary>
		private void loadToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			resetBuffer();
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "GPS eXchange File (*.gpx)|*.gpx|All Files (*.*)|*.*";
			dlg.FileName = "";
			if (settings.loadSaveDirectory.Length > 0)
			{
				dlg.InitialDirectory = settings.loadSaveDirectory;
			}
			if (dlg.ShowDialog() != DialogResult.OK) return;

			settings.loadSaveDirectory = Path.GetDirectoryName(dlg.FileName);
			try
			{
				// Read the same way as Open: UTF-8, no external resources, into a new object that
				// the catch can discard.
				using (XmlTextReader xr = new XmlTextReader(new StreamReader(dlg.FileName, System.Text.Encoding.UTF8)))
				{
					xr.XmlResolver = null;
					gpxBuffer = new GpxData();
					gpxBuffer.Read(xr);
					xr.Close();
				}
			}
			catch
			{
				MessageBox.Show("GPXファイルの読み込みに失敗しました。", "エラー", MessageBoxButtons.OK);
				resetBuffer();
				return;
			}

			updateListBox(listBox_bufferWayPoint, gpxBuffer.WayPoints);
			updateListBox(listBox_bufferRoute, gpxBuffer.Routes);
			updateListBox(listBox_bufferTrack, gpxBuffer.Tracks);
			// Shares the buffer with the map view only after a successful read.
			mapView.GpxBuffer = gpxBuffer;
		}

		/// <summary>
		/// Exports the target's waypoints as CSV after the user confirms the POI settings. The
		/// point name, speed and comment option are passed to each waypoint's WriteCSV.
		/// </summary>
		private void saveCSVForCustomPOIToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult poiRetVal = poiSettingDialog.ShowDialog();
			if (poiRetVal != DialogResult.OK)
			{
				return;
			}
			string pointName = poiSettingDialog.PointName;
			int Speed = poiSettingDialog.Speed;
			bool addComment = poiSettingDialog.AddCommentChecked;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "CSV File (*.csv)|*.csv|All Files (*.*)|*.*";
			if (targetPath.Length > 0)
			{
				// Suggests the target's base name with a .csv extension, for example trip.gpx
				// gives trip.csv, and does not set a starting folder in that case.
				dlg.FileName = Path.GetFileNameWithoutExtension(targetPath) + ".csv";
			}
			else
			{
				dlg.FileName = "";
				if (settings.loadSaveDirectory.Length > 0)
				{
					dlg.InitialDirectory = settings.loadSaveDirectory;
				}
			}
			DialogResult retVal = dlg.ShowDialog();
			if (retVal != DialogResult.OK)
			{
				return;
			}

			try
			{
				// The CSV is written in Shift_JIS, not the UTF-8 used for GPX files.
				using (StreamWriter sw = new StreamWriter(dlg.FileName, false, Encoding.GetEncoding("shift_jis")))
				{
					foreach (GpxWayPoint wayPoint in gpxData.WayPoints)
					{
						wayPoint.WriteCSV(sw, pointName, Speed, addComment);
					}			
					sw.Close();
				}
			}
			catch
			{
				MessageBox.Show("CSVファイルの保存に失敗しました。", "エラー", MessageBoxButtons.OK);
			}
		}

		private void quitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//------------------------------------------------------------------------
		// ListBox
		//------------------------------------------------------------------------
		private void listBox_targetWayPoint_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// In the multi-select waypoint list, SelectedIndex is the first selected item, and the
			// map highlights that one. The index addresses gpxData.WayPoints directly because the
			// list is always rebuilt from it in order.
			if (listBox_targetWayPoint.SelectedIndex >= 0)
			{
				button_deleteWayPoint.Enabled = true;
				button_editWayPoint.Enabled = true;
				mapView.SelectItem(gpxData.WayPoints[listBox_targetWayPoint.SelectedIndex]);
			}
			else
			{
				button_deleteWayPoint.Enabled = false;
				button_editWayPoint.Enabled = false;
			}
		}

		private void listBox_targetRoute_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox_targetRoute.SelectedIndex >= 0)
			{
				button_deleteRoute.Enabled = true;
				button_editRoute.Enabled = true;

				mapView.SelectItem(gpxData.Routes[listBox_targetRoute.SelectedIndex]);
			}
			else
			{
				button_deleteRoute.Enabled = false;
				button_editRoute.Enabled = false;
			}
		}

		private void listBox_targetTrack_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox_targetTrack.SelectedIndex >= 0)
			{
				button_deleteTrack.Enabled = true;
				button_editTrack.Enabled = true;

				mapView.SelectItem(gpxData.Tracks[listBox_targetTrack.SelectedIndex]);
			}
			else
			{
				button_deleteTrack.Enabled = false;
				button_editTrack.Enabled = false;
			}
		}

		private void listBox_bufferWayPoint_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Buffer selections only enable copying and highlight the item on the map; the target
			// is unchanged.
			if (listBox_bufferWayPoint.SelectedIndex >= 0)
			{
				button_copyWayPoint.Enabled = true;

				mapView.SelectItem(gpxBuffer.WayPoints[listBox_bufferWayPoint.SelectedIndex]);
			}
			else
			{
				button_copyWayPoint.Enabled = false;
			}
		}

		private void listBox_bufferRoute_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox_bufferRoute.SelectedIndex >= 0)
			{
				button_copyRoute.Enabled = true;

				mapView.SelectItem(gpxBuffer.Routes[listBox_bufferRoute.SelectedIndex]);
			}
			else
			{
				button_copyRoute.Enabled = false;
			}
		}

		private void listBox_bufferTrack_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listBox_bufferTrack.SelectedIndex >= 0)
			{
				mapView.SelectItem(gpxBuffer.Tracks[listBox_bufferTrack.SelectedIndex]);

				button_copyTrack.Enabled = true;
			}
			else
			{
				button_copyTrack.Enabled = false;
			}
		}

		//------------------------------------------------------------------------
		// WayPoint
		//------------------------------------------------------------------------
		private void button_deleteWayPoint_Click(object sender, System.EventArgs e)
		{
			// Deletes each selected item, from the last one up, so that a removal does not shift
			// the items still to delete. Afterward the first selected index is moved down until it
			// is a valid position, or -1 if the list is now empty.
			if (listBox_targetWayPoint.SelectedIndices.Count <= 0) return;
			// The first selected index, kept so that the selection can stay near the deleted
			// items.
			int index = listBox_targetWayPoint.SelectedIndex;
			for (int i = listBox_targetWayPoint.SelectedIndices.Count - 1; i >= 0; i--)
			{
				gpxData.RemoveWayPoint(listBox_targetWayPoint.SelectedIndices[i]);
			}
			// Moves index down to the last valid position. For example, with five waypoints and
			// indexes 3 and 4 deleted, three remain and index goes from 3 to 2; if none remain it
			// ends at -1.
			for (; index > gpxData.WayPoints.Count - 1; index--);
			updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
			listBox_targetWayPoint.SelectedIndex = index;
			if (index < 0)
			{
				button_deleteWayPoint.Enabled = false;
				button_editWayPoint.Enabled = false;
			}
			// A deletion is an edit, so the title gains its (*) marker and Undo becomes available.
			updateControls();
			mapView.UpdateMapView();
		}

		/// <summary>
		/// Edits a copy, so Cancel leaves the stored waypoint untouched. On OK, UpdateWayPoint
		/// returns the waypoint's new index, which is selected after the rebuild.
		/// </summary>
		private void button_editWayPoint_Click(object sender, System.EventArgs e)
		{
			if (listBox_targetWayPoint.SelectedIndex < 0) return;
			int index = listBox_targetWayPoint.SelectedIndex;
			GpxWayPoint newWayPoint = new GpxWayPoint();
			gpxData.WayPoints[index].CopyTo(newWayPoint);
			if (wayPointDialog.ShowDialog(newWayPoint, mapView, true) == DialogResult.OK)
			{
				index = gpxData.UpdateWayPoint(index, newWayPoint);
				updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
				listBox_targetWayPoint.SelectedIndex = index;
				updateControls();
				mapView.UpdateMapView();
			}
		}

		private void listBox_targetWayPoint_DoubleClick(object sender, System.EventArgs e)
		{
			if (listBox_targetWayPoint.SelectedIndex >= 0)
			{
				button_editWayPoint_Click(sender, e);
			}
		}

		/// <summary>
		/// Shows the buffer waypoint itself with editing off (false); nothing is copied into the
		/// target.
		/// </summary>
		private void listBox_bufferWayPoint_DoubleClick(object sender, System.EventArgs e)
		{
			if (listBox_bufferWayPoint.SelectedIndex < 0) return;
			int index = listBox_bufferWayPoint.SelectedIndex;
			GpxWayPoint wayPoint = gpxBuffer.WayPoints[index];
			wayPointDialog.ShowDialog(wayPoint, mapView, false);
		}

		/// <summary>
		/// Copies the selected buffer waypoint into the target. SortWayPoint returns the copy's
		/// final position so that it can be selected.
		/// </summary>
		private void button_copyWayPoint_Click(object sender, System.EventArgs e)
		{
			if (gpxData == null) return;

			int index = listBox_bufferWayPoint.SelectedIndex;
			if (index < 0) return;

			GpxWayPoint target = new GpxWayPoint();
			gpxBuffer.WayPoints[index].CopyTo(target);
			gpxData.AddWayPoint(target);
			index = gpxData.SortWayPoint(target);
			updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
			listBox_targetWayPoint.SelectedIndex = index;
			updateControls();
			mapView.UpdateMapView();
		}

		//------------------------------------------------------------------------
		// WayPoint (for Creation From Other Functions)
		//------------------------------------------------------------------------
		public void AddWayPoint(double lat, double lon, bool showDialog)
		{
			// Called from outside this form, for example by the map view, to create a waypoint at
			// the given coordinates with default name, symbol and comment.
			GpxWayPoint wayPoint = new GpxWayPoint();
			wayPoint.DLat = lat;
			wayPoint.DLon = lon;
			wayPoint.Name = "Noname";
			wayPoint.Sym = "Waypoint";
			// The comment and description get the creation time as day-month-year hours:minutes.
			wayPoint.Cmt = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
			wayPoint.Desc = wayPoint.Cmt;
			if (showDialog)
			{
				// A cancelled dialog adds nothing; OK adds the waypoint, changed or not.
				if (wayPointDialog.ShowDialog(wayPoint, mapView, true) == DialogResult.Cancel) return;
			}
			// AddWayPoint returns the new waypoint's index, which is selected after the list is
			// rebuilt.
			int index = gpxData.AddWayPoint(wayPoint);
			updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
			listBox_targetWayPoint.SelectedIndex = index;
			updateControls();
			mapView.UpdateMapView();
		}

		//------------------------------------------------------------------------
		// Route
		//------------------------------------------------------------------------
		private void button_deleteRoute_Click(object sender, System.EventArgs e)
		{
			// The route list uses the default single selection, so at most one index is selected
			// and the loop removes the route at that index.
			if (listBox_targetRoute.SelectedIndices.Count <= 0) return;
			int index = listBox_targetRoute.SelectedIndex;
			for (int i = 0; i < listBox_targetRoute.SelectedIndices.Count; i++)
			{
				gpxData.RemoveRoute(index);
			}
			// Same clamping as for waypoints, so the following route or the new last one gets
			// selected.
			for (; index > gpxData.Routes.Count - 1; index--);
			updateListBox(listBox_targetRoute, gpxData.Routes);
			listBox_targetRoute.SelectedIndex = index;
			if (index < 0)
			{
				button_deleteRoute.Enabled = false;
				button_editRoute.Enabled = false;
			}
			updateControls();
			mapView.UpdateMapView();
		}

		/// <summary>
		/// Same copy-then-commit flow as waypoint editing; UpdateRoute returns the route's index
		/// after the change.
		/// </summary>
		private void button_editRoute_Click(object sender, System.EventArgs e)
		{
			if (listBox_targetRoute.SelectedIndex < 0) return;
			int index = listBox_targetRoute.SelectedIndex;
			GpxRoute newRoute = new GpxRoute();
			gpxData.Routes[index].CopyTo(newRoute);
			if (routeDialog.ShowDialog(newRoute, mapView, true) == DialogResult.OK)
			{
				index = gpxData.UpdateRoute(index, newRoute);
				updateListBox(listBox_targetRoute, gpxData.Routes);
				listBox_targetRoute.SelectedIndex = index;
				updateControls();
				mapView.UpdateMapView();
			}
		}

		private void listBox_targetRoute_DoubleClick(object sender, System.EventArgs e)
		{
			if (listBox_targetRoute.SelectedIndex >= 0)
			{
				button_editRoute_Click(sender, e);
			}
		}

		private void listBox_bufferRoute_DoubleClick(object sender, System.EventArgs e)
		{
			if (listBox_bufferRoute.SelectedIndex < 0) return;
			int index = listBox_bufferRoute.SelectedIndex;
			GpxRoute route = gpxBuffer.Routes[index];
			routeDialog.ShowDialog(route, mapView, false);
		}

		private void button_copyRoute_Click(object sender, System.EventArgs e)
		{
			if (gpxData == null) return;

			int index = listBox_bufferRoute.SelectedIndex;
			if (index < 0) return;

			GpxRoute target = new GpxRoute();
			gpxBuffer.Routes[index].CopyTo(target);
			// AddRoute returns the index at which the copy landed.
			index = gpxData.AddRoute(target);
			updateListBox(listBox_targetRoute, gpxData.Routes);
			listBox_targetRoute.SelectedIndex = index;
			updateControls();
			mapView.UpdateMapView();
		}

		//------------------------------------------------------------------------
		// Track
		//------------------------------------------------------------------------
		private void button_deleteTrack_Click(object sender, System.EventArgs e)
		{
			// Removes the selected track, closing any track dialog editing it first, then
			// reselects and clamps the index as for routes.
			if (listBox_targetTrack.SelectedIndices.Count <= 0) return;
			int index = listBox_targetTrack.SelectedIndex;
			for (int i = 0; i < listBox_targetTrack.SelectedIndices.Count; i++)
			{
				foreach (TrackDialog dlg in trackDialogs)
				{
					if (dlg.NewTrack == gpxData.Tracks[index])
					{
						dlg.Close();
						break;
					}
				}
				gpxData.RemoveTrack(index);
			}
			for (; index > gpxData.Tracks.Count - 1; index--);
			updateListBox(listBox_targetTrack, gpxData.Tracks);
			listBox_targetTrack.SelectedIndex = index;
			if (index < 0)
			{
				button_deleteTrack.Enabled = false;
				button_editTrack.Enabled = false;
			}
			updateControls();
			mapView.UpdateMapView();
		}

		/// <summary>
		/// Opens the selected target track in an editable track dialog, or brings an existing one
		/// for it to the front.
		/// </summary>
		private void button_editTrack_Click(object sender, System.EventArgs e)
		{
			if (listBox_targetTrack.SelectedIndex < 0) return;
			int index = listBox_targetTrack.SelectedIndex;
			openTrackDialog(gpxData.Tracks[index], true);
		}

		/// <summary>
		/// No selection check is needed here because button_editTrack_Click returns when nothing is
		/// selected.
		/// </summary>
		private void listBox_targetTrack_DoubleClick(object sender, System.EventArgs e)
		{
			button_editTrack_Click(sender, e);
		}

		/// <summary>
		/// Buffer tracks open read-only (false); the same track object does not get a second
		/// dialog.
		/// </summary>
		private void listBox_bufferTrack_DoubleClick(object sender, System.EventArgs e)
		{
			if (listBox_bufferTrack.SelectedIndex < 0) return;

			int index = listBox_bufferTrack.SelectedIndex;
			openTrackDialog(gpxBuffer.Tracks[index], false);
		}

		/// <summary>
		/// At most one dialog per track object: a match on NewTrack is activated instead. A new
		/// dialog subscribes to OnTrackDialogClosing before being shown.
		/// </summary>
		private void openTrackDialog(GpxTrack target, bool isEditable)
		{
			foreach (TrackDialog dlg in trackDialogs)
			{
				if (dlg.NewTrack == target)
				{
					dlg.Activate();
					return;
				}
			}

			TrackDialog dlg2 = new TrackDialog();
			dlg2.OnTrackDialogClosing += new TrackDialog.TrackDialogClosingEventHandler(dlg_OnTrackDialogClosing);
			trackDialogs.Add(dlg2);

			//--- Update Position
			if (trackDialogs.Count == 1)
			{
				// The first dialog opened while none are open takes the saved position and becomes
				// the one whose position is saved.
				trackDialog = dlg2;
				Rectangle bounds = new Rectangle(settings.trackDialogX, settings.trackDialogY,
													trackDialog.Bounds.Width, trackDialog.Bounds.Height);
				dlg2.Bounds = bounds;
			}
			else
			{
				// Later dialogs cascade 20 pixels right and down from the previous one, for
				// example (100, 100) gives (120, 120).
				Rectangle preBounds = trackDialogs[trackDialogs.Count - 2].Bounds;
				Rectangle nextBounds = new Rectangle(preBounds.X + 20, preBounds.Y + 20, preBounds.Width, preBounds.Height);
				dlg2.Bounds = nextBounds;
			}
			dlg2.Update();

			//--- Show the Dialog
			dlg2.Show(target, mapView, isEditable);
		}

		/// <summary>
		/// Commits or discards a closing dialog's track and drops the dialog from trackDialogs. A
		/// buffer track is not found in gpxData.Tracks, so only the removal happens.
		/// </summary>
		private void dlg_OnTrackDialogClosing(object sender, DialogResult result)
		{
			TrackDialog target = sender as TrackDialog;
			if (target == null) return;
			for (int i = 0; i < gpxData.Tracks.Count; i++)
			{
				if (gpxData.Tracks[i] == target.NewTrack)
				{
					if (result == DialogResult.OK)
					{
						// The original is restored first, so UpdateTrack replaces the original
						// with the edited copy like any other edit.
						gpxData.Tracks[i] = target.OrgTrack;
						gpxData.UpdateTrack(i, target.NewTrack);
						updateListBox(listBox_targetTrack, gpxData.Tracks);
					}
					else
					{
						// On cancel, the original goes back and the working copy is dropped.
						gpxData.Tracks[i] = target.OrgTrack;
					}
					updateControls();
					mapView.UpdateMapView();
					break;
				}
			}
			// Removing inside the foreach is followed at once by break, so the enumeration does
			// not continue over the changed list.
			foreach (TrackDialog dlg in trackDialogs)
			{
				if (dlg == target)
				{
					trackDialogs.Remove(dlg);
					break;
				}
			}
		}

		/// <summary>
		/// Copies the selected buffer track into the target and selects it at the index AddTrack
		/// returns.
		/// </summary>
		private void button_copyTrack_Click(object sender, System.EventArgs e)
		{
			if (gpxData == null) return;

			int index = listBox_bufferTrack.SelectedIndex;
			if (index < 0) return;

			GpxTrack target = new GpxTrack();
			gpxBuffer.Tracks[index].CopyTo(target);
			index = gpxData.AddTrack(target);
			updateListBox(listBox_targetTrack, gpxData.Tracks);
			listBox_targetTrack.SelectedIndex = index;
			updateControls();
			mapView.UpdateMapView();
		}

		/// <summary>
		/// Renames every target track to the "ACTIVE LOG" form, each through a copy and
		/// UpdateTrack.
		/// </summary>
		private void button_renameTrack_Click(object sender, System.EventArgs e)
		{
			if (gpxData == null) return;
			if (gpxData.Tracks.Count <= 0) return;
			int selectedIndex = listBox_targetTrack.SelectedIndex;
			for (int i = 0; i < gpxData.Tracks.Count; i++)
			{
				GpxTrack target = new GpxTrack();
				gpxData.Tracks[i].CopyTo(target);
				if (i == 0)
				{
					target.Name = "ACTIVE LOG";
				}
				else
				{
					// D3 pads to three digits: i = 1 gives "ACTIVE LOG 001" and i = 12 gives
					// "ACTIVE LOG 012"; track 0 has no number.
					target.Name = String.Format("ACTIVE LOG {0:D3}", i);
				}
				gpxData.UpdateTrack(i, target);
			}
			updateListBox(listBox_targetTrack, gpxData.Tracks);
			// Renaming keeps order and count, so the previous selection index stays valid.
			listBox_targetTrack.SelectedIndex = selectedIndex;
			updateControls();
		}

		//------------------------------------------------------------------------
		// Owner-Drawing Listbox
		//------------------------------------------------------------------------
		private void listBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Draws items for all six owner-drawn lists. A track for which IsPointsOk is false is
			// shown red on white, or white on red when selected; everything else uses the normal
			// colors.
			if (e.Index < 0) return;
			GpxItem target = ((ListBox)sender).Items[e.Index] as GpxItem;
			if (target == null) return;

			Brush backBrush = null, foreBrush = null;
			if (target is GpxTrack)
			{
				if (((GpxTrack)target).IsPointsOk())
				{
					backBrush = new SolidBrush(e.BackColor);
					foreBrush = new SolidBrush(e.ForeColor);
				}
				else
				{
					if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
					{
						backBrush = new SolidBrush(Color.White);
						foreBrush = new SolidBrush(Color.Red);
					}
					else
					{
						backBrush = new SolidBrush(Color.Red);
						foreBrush = new SolidBrush(Color.White);
					}
				}
			}
			else
			{
				backBrush = new SolidBrush(e.BackColor);
				foreBrush = new SolidBrush(e.ForeColor);
			}
			e.Graphics.FillRectangle(backBrush, e.Bounds);

			// Each item supplies its own text through ListItem().
			string text = target.ListItem();
			e.Graphics.DrawString(text, e.Font, foreBrush, e.Bounds);
			// The brushes are created anew for every item, so they are disposed here after
			// drawing.
			backBrush.Dispose();
			foreBrush.Dispose();

			e.DrawFocusRectangle();
		}

		//------------------------------------------------------------------------
		// Undo and Redo
		//------------------------------------------------------------------------
		private void editToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
		{
			// Refreshed when the menu opens, since the undo state can change without
			// updateControls running.
			undoToolStripMenuItem.Enabled = gpxData.UndoAble;
			redoToolStripMenuItem.Enabled = gpxData.RedoAble;
		}

		private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Undo or redo can change any item type, so all three target lists are rebuilt.
			gpxData.Undo();
			updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
			updateListBox(listBox_targetRoute, gpxData.Routes);
			updateListBox(listBox_targetTrack, gpxData.Tracks);
			updateControls();
			mapView.UpdateMapView();
		}

		private void redoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			gpxData.Redo();
			updateListBox(listBox_targetWayPoint, gpxData.WayPoints);
			updateListBox(listBox_targetRoute, gpxData.Routes);
			updateListBox(listBox_targetTrack, gpxData.Tracks);
			updateControls();
			mapView.UpdateMapView();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Container for designer components; disposed in Dispose when not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem saveAsToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem loadToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem quitToolStripMenuItem;
		private ListBox listBox_targetWayPoint;
		private ListBox listBox_targetTrack;
		private ListBox listBox_targetRoute;
		private ListBox listBox_bufferTrack;
		private ListBox listBox_bufferRoute;
		private ListBox listBox_bufferWayPoint;
		private Button button_deleteWayPoint;
		private Button button_editWayPoint;
		private Button button_copyWayPoint;
		private Button button_copyRoute;
		private Button button_editRoute;
		private Button button_deleteRoute;
		private Button button_copyTrack;
		private Button button_editTrack;
		private Button button_deleteTrack;
		private Button button_renameTrack;
        private TabControl tabControl1;
        private TabPage tabPage_wayPoint;
        private GroupBox groupBox4;
        private GroupBox groupBox3;
        private TabPage tabPage_route;
        private TabPage tabPage_track;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private GroupBox groupBox7;
        private GroupBox groupBox8;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem redoToolStripMenuItem;
        private ToolStripMenuItem saveCSVForCustomPOIToolStripMenuItem;

        /// <summary>
        /// Releases designer components, then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Three tabs each place an "Edit Target" list on the left, a "Load
        /// Buffer" list on the right and action buttons between them. All six lists are
        /// owner-drawn, only the target waypoint list allows multiple selection, and every handler
        /// in this form is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listBox_targetTrack = new System.Windows.Forms.ListBox();
            this.listBox_targetRoute = new System.Windows.Forms.ListBox();
            this.listBox_targetWayPoint = new System.Windows.Forms.ListBox();
            this.listBox_bufferTrack = new System.Windows.Forms.ListBox();
            this.listBox_bufferRoute = new System.Windows.Forms.ListBox();
            this.listBox_bufferWayPoint = new System.Windows.Forms.ListBox();
            this.button_deleteWayPoint = new System.Windows.Forms.Button();
            this.button_editWayPoint = new System.Windows.Forms.Button();
            this.button_copyWayPoint = new System.Windows.Forms.Button();
            this.button_copyRoute = new System.Windows.Forms.Button();
            this.button_editRoute = new System.Windows.Forms.Button();
            this.button_deleteRoute = new System.Windows.Forms.Button();
            this.button_copyTrack = new System.Windows.Forms.Button();
            this.button_editTrack = new System.Windows.Forms.Button();
            this.button_deleteTrack = new System.Windows.Forms.Button();
            this.button_renameTrack = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_wayPoint = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tabPage_route = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tabPage_track = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.saveCSVForCustomPOIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage_wayPoint.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage_route.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tabPage_track.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(908, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.saveCSVForCustomPOIToolStripMenuItem,
            this.toolStripMenuItem1,
            this.loadToolStripMenuItem,
            this.toolStripMenuItem2,
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(36, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(198, 6);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.loadToolStripMenuItem.Text = "&Load";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(198, 6);
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.quitToolStripMenuItem.Text = "Quit(&X)";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.redoToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.redoToolStripMenuItem.Text = "&Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // listBox_targetTrack
            // 
            this.listBox_targetTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_targetTrack.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_targetTrack.FormattingEnabled = true;
            this.listBox_targetTrack.ItemHeight = 12;
            this.listBox_targetTrack.Location = new System.Drawing.Point(6, 16);
            this.listBox_targetTrack.Name = "listBox_targetTrack";
            this.listBox_targetTrack.ScrollAlwaysVisible = true;
            this.listBox_targetTrack.Size = new System.Drawing.Size(384, 160);
            this.listBox_targetTrack.TabIndex = 5;
            this.listBox_targetTrack.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox_targetTrack.SelectedIndexChanged += new System.EventHandler(this.listBox_targetTrack_SelectedIndexChanged);
            this.listBox_targetTrack.DoubleClick += new System.EventHandler(this.listBox_targetTrack_DoubleClick);
            // 
            // listBox_targetRoute
            // 
            this.listBox_targetRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_targetRoute.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_targetRoute.FormattingEnabled = true;
            this.listBox_targetRoute.ItemHeight = 12;
            this.listBox_targetRoute.Location = new System.Drawing.Point(6, 16);
            this.listBox_targetRoute.Name = "listBox_targetRoute";
            this.listBox_targetRoute.ScrollAlwaysVisible = true;
            this.listBox_targetRoute.Size = new System.Drawing.Size(384, 160);
            this.listBox_targetRoute.TabIndex = 3;
            this.listBox_targetRoute.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox_targetRoute.SelectedIndexChanged += new System.EventHandler(this.listBox_targetRoute_SelectedIndexChanged);
            this.listBox_targetRoute.DoubleClick += new System.EventHandler(this.listBox_targetRoute_DoubleClick);
            // 
            // listBox_targetWayPoint
            // 
            this.listBox_targetWayPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_targetWayPoint.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_targetWayPoint.FormattingEnabled = true;
            this.listBox_targetWayPoint.ItemHeight = 12;
            this.listBox_targetWayPoint.Location = new System.Drawing.Point(6, 16);
            this.listBox_targetWayPoint.Name = "listBox_targetWayPoint";
            this.listBox_targetWayPoint.ScrollAlwaysVisible = true;
            this.listBox_targetWayPoint.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox_targetWayPoint.Size = new System.Drawing.Size(384, 160);
            this.listBox_targetWayPoint.TabIndex = 0;
            this.listBox_targetWayPoint.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox_targetWayPoint.SelectedIndexChanged += new System.EventHandler(this.listBox_targetWayPoint_SelectedIndexChanged);
            this.listBox_targetWayPoint.DoubleClick += new System.EventHandler(this.listBox_targetWayPoint_DoubleClick);
            // 
            // listBox_bufferTrack
            // 
            this.listBox_bufferTrack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_bufferTrack.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_bufferTrack.FormattingEnabled = true;
            this.listBox_bufferTrack.ItemHeight = 12;
            this.listBox_bufferTrack.Location = new System.Drawing.Point(6, 16);
            this.listBox_bufferTrack.Name = "listBox_bufferTrack";
            this.listBox_bufferTrack.ScrollAlwaysVisible = true;
            this.listBox_bufferTrack.Size = new System.Drawing.Size(384, 160);
            this.listBox_bufferTrack.TabIndex = 11;
            this.listBox_bufferTrack.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox_bufferTrack.SelectedIndexChanged += new System.EventHandler(this.listBox_bufferTrack_SelectedIndexChanged);
            this.listBox_bufferTrack.DoubleClick += new System.EventHandler(this.listBox_bufferTrack_DoubleClick);
            // 
            // listBox_bufferRoute
            // 
            this.listBox_bufferRoute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_bufferRoute.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_bufferRoute.FormattingEnabled = true;
            this.listBox_bufferRoute.ItemHeight = 12;
            this.listBox_bufferRoute.Location = new System.Drawing.Point(6, 16);
            this.listBox_bufferRoute.Name = "listBox_bufferRoute";
            this.listBox_bufferRoute.ScrollAlwaysVisible = true;
            this.listBox_bufferRoute.Size = new System.Drawing.Size(384, 160);
            this.listBox_bufferRoute.TabIndex = 9;
            this.listBox_bufferRoute.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox_bufferRoute.SelectedIndexChanged += new System.EventHandler(this.listBox_bufferRoute_SelectedIndexChanged);
            this.listBox_bufferRoute.DoubleClick += new System.EventHandler(this.listBox_bufferRoute_DoubleClick);
            // 
            // listBox_bufferWayPoint
            // 
            this.listBox_bufferWayPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_bufferWayPoint.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox_bufferWayPoint.FormattingEnabled = true;
            this.listBox_bufferWayPoint.ItemHeight = 12;
            this.listBox_bufferWayPoint.Location = new System.Drawing.Point(6, 16);
            this.listBox_bufferWayPoint.Name = "listBox_bufferWayPoint";
            this.listBox_bufferWayPoint.ScrollAlwaysVisible = true;
            this.listBox_bufferWayPoint.Size = new System.Drawing.Size(384, 160);
            this.listBox_bufferWayPoint.TabIndex = 6;
            this.listBox_bufferWayPoint.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
            this.listBox_bufferWayPoint.SelectedIndexChanged += new System.EventHandler(this.listBox_bufferWayPoint_SelectedIndexChanged);
            this.listBox_bufferWayPoint.DoubleClick += new System.EventHandler(this.listBox_bufferWayPoint_DoubleClick);
            // 
            // button_deleteWayPoint
            // 
            this.button_deleteWayPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_deleteWayPoint.Enabled = false;
            this.button_deleteWayPoint.Location = new System.Drawing.Point(412, 24);
            this.button_deleteWayPoint.Name = "button_deleteWayPoint";
            this.button_deleteWayPoint.Size = new System.Drawing.Size(75, 28);
            this.button_deleteWayPoint.TabIndex = 3;
            this.button_deleteWayPoint.Text = "<< Delete";
            this.button_deleteWayPoint.UseVisualStyleBackColor = true;
            this.button_deleteWayPoint.Click += new System.EventHandler(this.button_deleteWayPoint_Click);
            // 
            // button_editWayPoint
            // 
            this.button_editWayPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_editWayPoint.Enabled = false;
            this.button_editWayPoint.Location = new System.Drawing.Point(412, 60);
            this.button_editWayPoint.Name = "button_editWayPoint";
            this.button_editWayPoint.Size = new System.Drawing.Size(75, 28);
            this.button_editWayPoint.TabIndex = 4;
            this.button_editWayPoint.Text = "<< Edit";
            this.button_editWayPoint.UseVisualStyleBackColor = true;
            this.button_editWayPoint.Click += new System.EventHandler(this.button_editWayPoint_Click);
            // 
            // button_copyWayPoint
            // 
            this.button_copyWayPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_copyWayPoint.Enabled = false;
            this.button_copyWayPoint.Location = new System.Drawing.Point(412, 96);
            this.button_copyWayPoint.Name = "button_copyWayPoint";
            this.button_copyWayPoint.Size = new System.Drawing.Size(75, 28);
            this.button_copyWayPoint.TabIndex = 5;
            this.button_copyWayPoint.Text = "<< Copy <<";
            this.button_copyWayPoint.UseVisualStyleBackColor = true;
            this.button_copyWayPoint.Click += new System.EventHandler(this.button_copyWayPoint_Click);
            // 
            // button_copyRoute
            // 
            this.button_copyRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_copyRoute.Enabled = false;
            this.button_copyRoute.Location = new System.Drawing.Point(412, 96);
            this.button_copyRoute.Name = "button_copyRoute";
            this.button_copyRoute.Size = new System.Drawing.Size(75, 28);
            this.button_copyRoute.TabIndex = 8;
            this.button_copyRoute.Text = "<< Copy <<";
            this.button_copyRoute.UseVisualStyleBackColor = true;
            this.button_copyRoute.Click += new System.EventHandler(this.button_copyRoute_Click);
            // 
            // button_editRoute
            // 
            this.button_editRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_editRoute.Enabled = false;
            this.button_editRoute.Location = new System.Drawing.Point(412, 60);
            this.button_editRoute.Name = "button_editRoute";
            this.button_editRoute.Size = new System.Drawing.Size(75, 28);
            this.button_editRoute.TabIndex = 7;
            this.button_editRoute.Text = "<< Edit";
            this.button_editRoute.UseVisualStyleBackColor = true;
            this.button_editRoute.Click += new System.EventHandler(this.button_editRoute_Click);
            // 
            // button_deleteRoute
            // 
            this.button_deleteRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_deleteRoute.Enabled = false;
            this.button_deleteRoute.Location = new System.Drawing.Point(412, 24);
            this.button_deleteRoute.Name = "button_deleteRoute";
            this.button_deleteRoute.Size = new System.Drawing.Size(75, 28);
            this.button_deleteRoute.TabIndex = 6;
            this.button_deleteRoute.Text = "<< Delete";
            this.button_deleteRoute.UseVisualStyleBackColor = true;
            this.button_deleteRoute.Click += new System.EventHandler(this.button_deleteRoute_Click);
            // 
            // button_copyTrack
            // 
            this.button_copyTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_copyTrack.Enabled = false;
            this.button_copyTrack.Location = new System.Drawing.Point(412, 96);
            this.button_copyTrack.Name = "button_copyTrack";
            this.button_copyTrack.Size = new System.Drawing.Size(75, 28);
            this.button_copyTrack.TabIndex = 11;
            this.button_copyTrack.Text = "<< Copy <<";
            this.button_copyTrack.UseVisualStyleBackColor = true;
            this.button_copyTrack.Click += new System.EventHandler(this.button_copyTrack_Click);
            // 
            // button_editTrack
            // 
            this.button_editTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_editTrack.Enabled = false;
            this.button_editTrack.Location = new System.Drawing.Point(412, 60);
            this.button_editTrack.Name = "button_editTrack";
            this.button_editTrack.Size = new System.Drawing.Size(75, 28);
            this.button_editTrack.TabIndex = 10;
            this.button_editTrack.Text = "<< Edit";
            this.button_editTrack.UseVisualStyleBackColor = true;
            this.button_editTrack.Click += new System.EventHandler(this.button_editTrack_Click);
            // 
            // button_deleteTrack
            // 
            this.button_deleteTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_deleteTrack.Enabled = false;
            this.button_deleteTrack.Location = new System.Drawing.Point(412, 24);
            this.button_deleteTrack.Name = "button_deleteTrack";
            this.button_deleteTrack.Size = new System.Drawing.Size(75, 28);
            this.button_deleteTrack.TabIndex = 9;
            this.button_deleteTrack.Text = "<< Delete";
            this.button_deleteTrack.UseVisualStyleBackColor = true;
            this.button_deleteTrack.Click += new System.EventHandler(this.button_deleteTrack_Click);
            // 
            // button_renameTrack
            // 
            this.button_renameTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_renameTrack.Location = new System.Drawing.Point(412, 132);
            this.button_renameTrack.Name = "button_renameTrack";
            this.button_renameTrack.Size = new System.Drawing.Size(75, 28);
            this.button_renameTrack.TabIndex = 12;
            this.button_renameTrack.Text = "<< Rename";
            this.button_renameTrack.UseVisualStyleBackColor = true;
            this.button_renameTrack.Click += new System.EventHandler(this.button_renameTrack_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage_wayPoint);
            this.tabControl1.Controls.Add(this.tabPage_route);
            this.tabControl1.Controls.Add(this.tabPage_track);
            this.tabControl1.Location = new System.Drawing.Point(0, 28);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(908, 212);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage_wayPoint
            // 
            this.tabPage_wayPoint.Controls.Add(this.groupBox4);
            this.tabPage_wayPoint.Controls.Add(this.groupBox3);
            this.tabPage_wayPoint.Controls.Add(this.button_deleteWayPoint);
            this.tabPage_wayPoint.Controls.Add(this.button_editWayPoint);
            this.tabPage_wayPoint.Controls.Add(this.button_copyWayPoint);
            this.tabPage_wayPoint.Location = new System.Drawing.Point(4, 21);
            this.tabPage_wayPoint.Name = "tabPage_wayPoint";
            this.tabPage_wayPoint.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_wayPoint.Size = new System.Drawing.Size(900, 187);
            this.tabPage_wayPoint.TabIndex = 0;
            this.tabPage_wayPoint.Text = "WayPoint";
            this.tabPage_wayPoint.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.listBox_bufferWayPoint);
            this.groupBox4.Location = new System.Drawing.Point(500, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(396, 180);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Load Buffer";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.listBox_targetWayPoint);
            this.groupBox3.Location = new System.Drawing.Point(4, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(396, 180);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Edit Target";
            // 
            // tabPage_route
            // 
            this.tabPage_route.Controls.Add(this.button_copyRoute);
            this.tabPage_route.Controls.Add(this.groupBox5);
            this.tabPage_route.Controls.Add(this.button_editRoute);
            this.tabPage_route.Controls.Add(this.groupBox6);
            this.tabPage_route.Controls.Add(this.button_deleteRoute);
            this.tabPage_route.Location = new System.Drawing.Point(4, 21);
            this.tabPage_route.Name = "tabPage_route";
            this.tabPage_route.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_route.Size = new System.Drawing.Size(900, 187);
            this.tabPage_route.TabIndex = 1;
            this.tabPage_route.Text = "Route";
            this.tabPage_route.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.listBox_bufferRoute);
            this.groupBox5.Location = new System.Drawing.Point(500, 4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(396, 180);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Load Buffer";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.listBox_targetRoute);
            this.groupBox6.Location = new System.Drawing.Point(4, 4);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(396, 180);
            this.groupBox6.TabIndex = 2;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Edit Target";
            // 
            // tabPage_track
            // 
            this.tabPage_track.Controls.Add(this.groupBox7);
            this.tabPage_track.Controls.Add(this.button_renameTrack);
            this.tabPage_track.Controls.Add(this.groupBox8);
            this.tabPage_track.Controls.Add(this.button_copyTrack);
            this.tabPage_track.Controls.Add(this.button_deleteTrack);
            this.tabPage_track.Controls.Add(this.button_editTrack);
            this.tabPage_track.Location = new System.Drawing.Point(4, 21);
            this.tabPage_track.Name = "tabPage_track";
            this.tabPage_track.Size = new System.Drawing.Size(900, 187);
            this.tabPage_track.TabIndex = 2;
            this.tabPage_track.Text = "Track";
            this.tabPage_track.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox7.Controls.Add(this.listBox_bufferTrack);
            this.groupBox7.Location = new System.Drawing.Point(500, 4);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(396, 180);
            this.groupBox7.TabIndex = 5;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Load Buffer";
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox8.Controls.Add(this.listBox_targetTrack);
            this.groupBox8.Location = new System.Drawing.Point(4, 4);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(396, 180);
            this.groupBox8.TabIndex = 4;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Edit Target";
            // 
            // saveCSVForCustomPOIToolStripMenuItem
            // 
            this.saveCSVForCustomPOIToolStripMenuItem.Name = "saveCSVForCustomPOIToolStripMenuItem";
            this.saveCSVForCustomPOIToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.saveCSVForCustomPOIToolStripMenuItem.Text = "Save CSV for CustomPOI";
            this.saveCSVForCustomPOIToolStripMenuItem.Click += new System.EventHandler(this.saveCSVForCustomPOIToolStripMenuItem_Click);
            // 
            // GpxEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(908, 241);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Location = new System.Drawing.Point(80, 80);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "GpxEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "GPX Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GpxEditorForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage_wayPoint.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tabPage_route.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tabPage_track.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion
	}
}
