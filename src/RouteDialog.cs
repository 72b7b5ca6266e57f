/*
 * Fills its controls from one route, then shows itself modally. The name box is writable only when
 * isEditable is set. The button handlers use the route and map form stored by the three-argument
 * ShowDialog, so that overload must be the one that opens the dialog. Show in Map moves the map
 * while the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace GpxEditor
{
	/// <summary>
	/// Shows one route: its name, point count, length and points, as a modal dialog.
	/// </summary>
	public class RouteDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox_name;
		private System.Windows.Forms.Label label_property;
		private System.Windows.Forms.ListBox listBox_routePoint;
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
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_name = new System.Windows.Forms.TextBox();
			this.label_property = new System.Windows.Forms.Label();
			this.listBox_routePoint = new System.Windows.Forms.ListBox();
			this.button_showInMap = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			// 
			// textBox_name
			// 
			this.textBox_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_name.Location = new System.Drawing.Point(64, 8);
			this.textBox_name.Name = "textBox_name";
			this.textBox_name.Size = new System.Drawing.Size(288, 19);
			this.textBox_name.TabIndex = 1;
			// 
			// label_property
			// 
			this.label_property.Location = new System.Drawing.Point(8, 40);
			this.label_property.Name = "label_property";
			this.label_property.Size = new System.Drawing.Size(344, 16);
			this.label_property.TabIndex = 2;
			// 
			// listBox_routePoint
			// 
			this.listBox_routePoint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listBox_routePoint.FormattingEnabled = true;
			this.listBox_routePoint.HorizontalScrollbar = true;
			this.listBox_routePoint.ItemHeight = 12;
			this.listBox_routePoint.Location = new System.Drawing.Point(8, 64);
			this.listBox_routePoint.Name = "listBox_routePoint";
			this.listBox_routePoint.Size = new System.Drawing.Size(344, 196);
			this.listBox_routePoint.TabIndex = 3;
			// 
			// button_showInMap
			// 
			this.button_showInMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_showInMap.Location = new System.Drawing.Point(8, 272);
			this.button_showInMap.Name = "button_showInMap";
			this.button_showInMap.Size = new System.Drawing.Size(104, 23);
			this.button_showInMap.TabIndex = 4;
			this.button_showInMap.Text = "Show in Map";
			this.button_showInMap.UseVisualStyleBackColor = true;
			this.button_showInMap.Click += new System.EventHandler(this.button_showInMap_Click);
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.Location = new System.Drawing.Point(196, 272);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(277, 272);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 6;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// RouteDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(360, 303);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox_name);
			this.Controls.Add(this.label_property);
			this.Controls.Add(this.listBox_routePoint);
			this.Controls.Add(this.button_showInMap);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.Location = new System.Drawing.Point(100, 100);
			this.MinimizeBox = false;
			this.Name = "RouteDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Route Property";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private GpxRoute route = null;
		private bool isEditable = false;
		private MapViewForm mapViewForm = null;

		public RouteDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Edits the given route's name in place. OK returns OK only when the name was changed.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowDialog(GpxRoute route,MapViewForm mapViewForm,bool isEditable)
		{
			this.route = route;
			this.mapViewForm = mapViewForm;
			this.isEditable = isEditable;

			this.textBox_name.ReadOnly = !isEditable;
			this.textBox_name.Text = route.Name;
			// Length is divided by 1000 and printed with two decimals; for example, 12345.6 gives
			// 12.35.
			this.label_property.Text = String.Format("{0} Points  Route Length : {1:F2}km", route.Points.Count, route.Length() / 1000.0);

			// BeginUpdate stops repaints while the list is refilled. Clear removes rows left from
			// an earlier call on the same instance.
			this.listBox_routePoint.BeginUpdate();
			this.listBox_routePoint.Items.Clear();
			foreach(GpxRoutePoint p in route.Points){
				// Each row shows the point's name and its Lat and Lon text exactly as stored,
				// joined by a slash.
				this.listBox_routePoint.Items.Add(p.Name + " " + p.Lat + "/" + p.Lon);
			}
			this.listBox_routePoint.EndUpdate();

			return this.ShowDialog();
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// button_OK has no DialogResult in the designer, so these assignments are what close
			// the dialog. A read-only view or an unchanged name closes it as Cancel.
			if(!this.isEditable || this.route.Name.Equals(this.textBox_name.Text)){
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			this.route.Name = this.textBox_name.Text;
			this.DialogResult = DialogResult.OK;
		}

		private void button_showInMap_Click(object sender, System.EventArgs e)
		{
			// A new LatLonLimit is used on each click, so the range comes from this route alone
			// and not from earlier clicks.
			LatLonLimit limit = new LatLonLimit();
			this.mapViewForm.SetViewRange(this.route.UpdateLatLonLimit(limit));
		}
	}
}
