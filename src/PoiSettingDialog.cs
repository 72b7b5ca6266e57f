/*
 * Collects three export options: a point name, an alarm speed in whole km/h, and whether to add
 * comments. OK and Cancel run no code of their own; their designer-set DialogResult closes the
 * form. The caller then reads the three properties, which return the controls' current values.
 */
using System;
using System.Windows.Forms;

namespace GpxEditor
{
	/// <summary>
	/// Asks for the options of File > Save CSV for CustomPOI.
	/// </summary>
	public class PoiSettingDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox_pointName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDown_speed;
		private System.Windows.Forms.CheckBox checkBox_addComment;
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
			this.textBox_pointName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDown_speed = new System.Windows.Forms.NumericUpDown();
			this.checkBox_addComment = new System.Windows.Forms.CheckBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_speed)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Point Name";
			// 
			// textBox_pointName
			// 
			this.textBox_pointName.Location = new System.Drawing.Point(112, 8);
			this.textBox_pointName.Name = "textBox_pointName";
			this.textBox_pointName.Size = new System.Drawing.Size(160, 19);
			this.textBox_pointName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "Alarm Speed(km/h)";
			// 
			// numericUpDown_speed
			// 
			this.numericUpDown_speed.Location = new System.Drawing.Point(112, 32);
			this.numericUpDown_speed.Maximum = new decimal(new int[] {
			999,
			0,
			0,
			0});
			this.numericUpDown_speed.Name = "numericUpDown_speed";
			this.numericUpDown_speed.Size = new System.Drawing.Size(64, 19);
			this.numericUpDown_speed.TabIndex = 3;
			// 
			// checkBox_addComment
			// 
			this.checkBox_addComment.AutoSize = true;
			this.checkBox_addComment.Location = new System.Drawing.Point(8, 60);
			this.checkBox_addComment.Name = "checkBox_addComment";
			this.checkBox_addComment.Size = new System.Drawing.Size(92, 16);
			this.checkBox_addComment.TabIndex = 4;
			this.checkBox_addComment.Text = "Add comment";
			this.checkBox_addComment.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(116, 88);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(197, 88);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 6;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// PoiSettingDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(280, 119);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox_pointName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDown_speed);
			this.Controls.Add(this.checkBox_addComment);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PoiSettingDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CustomPOI Setting";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_speed)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Empty means each row keeps its waypoint's own name.
		/// </summary>
		public string PointName
		{
			get
			{
				return this.textBox_pointName.Text;
			}
		}

		/// <summary>
		/// Alarm speed in km/h; 0 means no alarm.
		/// </summary>
		public int Speed
		{
			get
			{
				// NumericUpDown.Value is a decimal and the cast drops any fraction. The designer
				// sets Maximum to 999 and leaves Minimum at its default of 0, so the result stays
				// within 0 to 999.
				return (int)this.numericUpDown_speed.Value;
			}
		}

		public bool AddCommentChecked
		{
			get
			{
				return this.checkBox_addComment.Checked;
			}
		}

		public PoiSettingDialog()
		{
			InitializeComponent();
		}
	}
}
