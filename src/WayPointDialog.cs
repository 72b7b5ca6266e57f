/*
 * Copies a waypoint's seven text fields into boxes that are read-only unless isEditable is set,
 * then shows the dialog modally. When OK is pressed, Lat and Lon must parse as invariant-culture
 * numbers or the dialog stays open. Every box is then compared with its field, and all seven are
 * written back if any differs. Show in Map centres the map on the typed coordinates without saving
 * them. The button handlers depend on the fields that the three-argument ShowDialog sets.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace GpxEditor
{
	/// <summary>
	/// Shows one waypoint's fields, editable or read-only, as a modal dialog.
	/// </summary>
	public class WayPointDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_name;
		private System.Windows.Forms.TextBox textBox_name;
		private System.Windows.Forms.Label label_lat;
		private System.Windows.Forms.TextBox textBox_lat;
		private System.Windows.Forms.Label label_lon;
		private System.Windows.Forms.TextBox textBox_lon;
		private System.Windows.Forms.Label label_ele;
		private System.Windows.Forms.TextBox textBox_ele;
		private System.Windows.Forms.Label label_sym;
		private System.Windows.Forms.TextBox textBox_sym;
		private System.Windows.Forms.Label label_cmt;
		private System.Windows.Forms.TextBox textBox_cmt;
		private System.Windows.Forms.Label label_desc;
		private System.Windows.Forms.TextBox textBox_desc;
		private System.Windows.Forms.Button button_showInMap;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label_name = new System.Windows.Forms.Label();
			this.textBox_name = new System.Windows.Forms.TextBox();
			this.label_lat = new System.Windows.Forms.Label();
			this.textBox_lat = new System.Windows.Forms.TextBox();
			this.label_lon = new System.Windows.Forms.Label();
			this.textBox_lon = new System.Windows.Forms.TextBox();
			this.label_ele = new System.Windows.Forms.Label();
			this.textBox_ele = new System.Windows.Forms.TextBox();
			this.label_sym = new System.Windows.Forms.Label();
			this.textBox_sym = new System.Windows.Forms.TextBox();
			this.label_cmt = new System.Windows.Forms.Label();
			this.textBox_cmt = new System.Windows.Forms.TextBox();
			this.label_desc = new System.Windows.Forms.Label();
			this.textBox_desc = new System.Windows.Forms.TextBox();
			this.button_showInMap = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_name
			// 
			this.label_name.AutoSize = true;
			this.label_name.Location = new System.Drawing.Point(8, 11);
			this.label_name.Name = "label_name";
			this.label_name.Size = new System.Drawing.Size(34, 12);
			this.label_name.TabIndex = 0;
			this.label_name.Text = "Name";
			// 
			// textBox_name
			// 
			this.textBox_name.Location = new System.Drawing.Point(64, 8);
			this.textBox_name.Name = "textBox_name";
			this.textBox_name.Size = new System.Drawing.Size(288, 19);
			this.textBox_name.TabIndex = 1;
			// 
			// label_lat
			// 
			this.label_lat.AutoSize = true;
			this.label_lat.Location = new System.Drawing.Point(8, 35);
			this.label_lat.Name = "label_lat";
			this.label_lat.Size = new System.Drawing.Size(34, 12);
			this.label_lat.TabIndex = 2;
			this.label_lat.Text = "Lat";
			// 
			// textBox_lat
			// 
			this.textBox_lat.Location = new System.Drawing.Point(64, 32);
			this.textBox_lat.Name = "textBox_lat";
			this.textBox_lat.Size = new System.Drawing.Size(288, 19);
			this.textBox_lat.TabIndex = 3;
			// 
			// label_lon
			// 
			this.label_lon.AutoSize = true;
			this.label_lon.Location = new System.Drawing.Point(8, 59);
			this.label_lon.Name = "label_lon";
			this.label_lon.Size = new System.Drawing.Size(34, 12);
			this.label_lon.TabIndex = 4;
			this.label_lon.Text = "Lon";
			// 
			// textBox_lon
			// 
			this.textBox_lon.Location = new System.Drawing.Point(64, 56);
			this.textBox_lon.Name = "textBox_lon";
			this.textBox_lon.Size = new System.Drawing.Size(288, 19);
			this.textBox_lon.TabIndex = 5;
			// 
			// label_ele
			// 
			this.label_ele.AutoSize = true;
			this.label_ele.Location = new System.Drawing.Point(8, 83);
			this.label_ele.Name = "label_ele";
			this.label_ele.Size = new System.Drawing.Size(34, 12);
			this.label_ele.TabIndex = 6;
			this.label_ele.Text = "Ele";
			// 
			// textBox_ele
			// 
			this.textBox_ele.Location = new System.Drawing.Point(64, 80);
			this.textBox_ele.Name = "textBox_ele";
			this.textBox_ele.Size = new System.Drawing.Size(288, 19);
			this.textBox_ele.TabIndex = 7;
			// 
			// label_sym
			// 
			this.label_sym.AutoSize = true;
			this.label_sym.Location = new System.Drawing.Point(8, 107);
			this.label_sym.Name = "label_sym";
			this.label_sym.Size = new System.Drawing.Size(34, 12);
			this.label_sym.TabIndex = 8;
			this.label_sym.Text = "Sym";
			// 
			// textBox_sym
			// 
			this.textBox_sym.Location = new System.Drawing.Point(64, 104);
			this.textBox_sym.Name = "textBox_sym";
			this.textBox_sym.Size = new System.Drawing.Size(288, 19);
			this.textBox_sym.TabIndex = 9;
			// 
			// label_cmt
			// 
			this.label_cmt.AutoSize = true;
			this.label_cmt.Location = new System.Drawing.Point(8, 131);
			this.label_cmt.Name = "label_cmt";
			this.label_cmt.Size = new System.Drawing.Size(34, 12);
			this.label_cmt.TabIndex = 10;
			this.label_cmt.Text = "Cmt";
			// 
			// textBox_cmt
			// 
			this.textBox_cmt.Location = new System.Drawing.Point(64, 128);
			this.textBox_cmt.Name = "textBox_cmt";
			this.textBox_cmt.Size = new System.Drawing.Size(288, 19);
			this.textBox_cmt.TabIndex = 11;
			// 
			// label_desc
			// 
			this.label_desc.AutoSize = true;
			this.label_desc.Location = new System.Drawing.Point(8, 155);
			this.label_desc.Name = "label_desc";
			this.label_desc.Size = new System.Drawing.Size(34, 12);
			this.label_desc.TabIndex = 12;
			this.label_desc.Text = "Desc";
			// 
			// textBox_desc
			// 
			this.textBox_desc.Location = new System.Drawing.Point(64, 152);
			this.textBox_desc.Name = "textBox_desc";
			this.textBox_desc.Size = new System.Drawing.Size(288, 19);
			this.textBox_desc.TabIndex = 13;
			// 
			// button_showInMap
			// 
			this.button_showInMap.Location = new System.Drawing.Point(8, 180);
			this.button_showInMap.Name = "button_showInMap";
			this.button_showInMap.Size = new System.Drawing.Size(104, 23);
			this.button_showInMap.TabIndex = 14;
			this.button_showInMap.Text = "Show in Map";
			this.button_showInMap.UseVisualStyleBackColor = true;
			this.button_showInMap.Click += new System.EventHandler(this.button_showInMap_Click);
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(196, 180);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 15;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(277, 180);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 16;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// WayPointDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(360, 211);
			this.Controls.Add(this.label_name);
			this.Controls.Add(this.textBox_name);
			this.Controls.Add(this.label_lat);
			this.Controls.Add(this.textBox_lat);
			this.Controls.Add(this.label_lon);
			this.Controls.Add(this.textBox_lon);
			this.Controls.Add(this.label_ele);
			this.Controls.Add(this.textBox_ele);
			this.Controls.Add(this.label_sym);
			this.Controls.Add(this.textBox_sym);
			this.Controls.Add(this.label_cmt);
			this.Controls.Add(this.textBox_cmt);
			this.Controls.Add(this.label_desc);
			this.Controls.Add(this.textBox_desc);
			this.Controls.Add(this.button_showInMap);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(100, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WayPointDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "WayPoint Property";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private GpxWayPoint wayPoint = null;
		private bool isEditable = false;
		private MapViewForm mapViewForm = null;

		public WayPointDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Edits the given waypoint in place. OK returns OK when a field was changed and Ignore
		/// when none was; Cancel returns Cancel.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowDialog(GpxWayPoint wayPoint,MapViewForm mapViewForm,bool isEditable)
		{
			this.wayPoint = wayPoint;
			this.mapViewForm = mapViewForm;
			this.isEditable = isEditable;

			// ReadOnly still lets the user select and copy text, so a read-only view is usable for
			// copying values.
			this.textBox_name.ReadOnly = !isEditable;
			this.textBox_lat.ReadOnly = !isEditable;
			this.textBox_lon.ReadOnly = !isEditable;
			this.textBox_ele.ReadOnly = !isEditable;
			this.textBox_sym.ReadOnly = !isEditable;
			this.textBox_cmt.ReadOnly = !isEditable;
			this.textBox_desc.ReadOnly = !isEditable;
			this.textBox_name.Text = wayPoint.Name;
			this.textBox_lat.Text = wayPoint.Lat;
			this.textBox_lon.Text = wayPoint.Lon;
			this.textBox_ele.Text = wayPoint.Ele;
			this.textBox_sym.Text = wayPoint.Sym;
			this.textBox_cmt.Text = wayPoint.Cmt;
			this.textBox_desc.Text = wayPoint.Desc;

			return this.ShowDialog();
		}

		/// <summary>
		/// The map parses every waypoint's Lat and Lon when it draws, so both must be numbers.
		/// </summary>
		private bool readLatLon(out double lat,out double lon)
		{
			// Both out values must be set before any return. The first TryParse sets lat, and lon
			// is preset here. With NumberStyles.Float and the invariant culture, "35.5" and "1e1"
			// parse, but "35,5" fails.
			lon = 0;
			if(!Double.TryParse(this.textBox_lat.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out lat)){
				// Lat is checked first, so when both boxes are bad the focus lands on the Lat box.
				this.textBox_lat.Focus();
				return false;
			}
			if(!Double.TryParse(this.textBox_lon.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out lon)){
				this.textBox_lon.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// button_OK has no DialogResult in the designer, so the dialog closes only when a branch
		/// below sets one.
		/// </summary>
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			double lat, lon;
			// In a read-only view, OK acts like Cancel, so nothing is written back.
			if(!this.isEditable){
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			if(!this.readLatLon(out lat, out lon)){
				// 入力エラー : ダイアログを閉じない
				return;
			}
			// This is exact string comparison, not numeric. Changing Lat from "35.5" to "35.50"
			// counts as an edit even though the number is the same.
			if(this.wayPoint.Name.Equals(this.textBox_name.Text) &&
				this.wayPoint.Lat.Equals(this.textBox_lat.Text) &&
				this.wayPoint.Lon.Equals(this.textBox_lon.Text) &&
				this.wayPoint.Ele.Equals(this.textBox_ele.Text) &&
				this.wayPoint.Sym.Equals(this.textBox_sym.Text) &&
				this.wayPoint.Cmt.Equals(this.textBox_cmt.Text) &&
				this.wayPoint.Desc.Equals(this.textBox_desc.Text)){
				// Ignore lets the caller tell "closed with OK but nothing changed" apart from
				// Cancel.
				this.DialogResult = DialogResult.Ignore;
				return;
			}
			// Lat and Lon are stored as typed text, not as the parsed doubles. For example, "1e1"
			// is kept as "1e1".
			this.wayPoint.Name = this.textBox_name.Text;
			this.wayPoint.Lat = this.textBox_lat.Text;
			this.wayPoint.Lon = this.textBox_lon.Text;
			this.wayPoint.Ele = this.textBox_ele.Text;
			this.wayPoint.Sym = this.textBox_sym.Text;
			this.wayPoint.Cmt = this.textBox_cmt.Text;
			this.wayPoint.Desc = this.textBox_desc.Text;
			this.DialogResult = DialogResult.OK;
		}

		private void button_showInMap_Click(object sender, System.EventArgs e)
		{
			double lat, lon;
			// A parse failure only moves the focus. Valid values move the map even when they
			// differ from the waypoint's saved ones.
			if(this.readLatLon(out lat, out lon)){
				this.mapViewForm.SetCenter(lat, lon);
			}
		}
	}
}
