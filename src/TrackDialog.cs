/*
 * Shows one GPS track in a dialog: its name, time range, length, time and average speed, a list of
 * its points, and a graph of speed, acceleration and side force. Show or ShowModal calls
 * initialize, which keeps the caller's track as the one to edit in place and has CopyTo fill a
 * separate GpxTrack. updateAll then fills the labels, the list and the graph from that track.
 * Choosing a point in the list or on the graph selects it on the shared MapViewForm, and deleting
 * a point changes the track and redraws the dialog and the map. On closing, listeners receive the
 * DialogResult and the map selection is cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GpxEditor
{
	public class TrackDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox_name;
		private System.Windows.Forms.Label label_dateTime;
		private System.Windows.Forms.Label label_property;
		private System.Windows.Forms.ListBox listBox_trackPoint;
		private System.Windows.Forms.Button button_deletePoint;
		private System.Windows.Forms.Button button_showInMap;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage_points;
		private System.Windows.Forms.TabPage tabPage_speedAcc;
		private System.Windows.Forms.PictureBox pictureBox_speedAcc;
		private System.Windows.Forms.Label label_speedAcc;
		private System.Windows.Forms.Button button_close;
		private System.Windows.Forms.Button button_rename;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox_name = new System.Windows.Forms.TextBox();
			this.label_dateTime = new System.Windows.Forms.Label();
			this.label_property = new System.Windows.Forms.Label();
			this.listBox_trackPoint = new System.Windows.Forms.ListBox();
			this.button_deletePoint = new System.Windows.Forms.Button();
			this.button_showInMap = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage_points = new System.Windows.Forms.TabPage();
			this.tabPage_speedAcc = new System.Windows.Forms.TabPage();
			this.label_speedAcc = new System.Windows.Forms.Label();
			this.pictureBox_speedAcc = new System.Windows.Forms.PictureBox();
			this.button_close = new System.Windows.Forms.Button();
			this.button_rename = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage_points.SuspendLayout();
			this.tabPage_speedAcc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_speedAcc)).BeginInit();
			this.SuspendLayout();
			// 
			// button_Cancel
			// 
			this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(340, 375);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 15;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// button_OK
			// 
			this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(256, 375);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 14;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 12);
			this.label1.TabIndex = 17;
			this.label1.Text = "Name";
			// 
			// textBox_name
			// 
			this.textBox_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_name.Location = new System.Drawing.Point(64, 8);
			this.textBox_name.Name = "textBox_name";
			this.textBox_name.Size = new System.Drawing.Size(296, 19);
			this.textBox_name.TabIndex = 16;
			// 
			// label_dateTime
			// 
			this.label_dateTime.Location = new System.Drawing.Point(8, 40);
			this.label_dateTime.Name = "label_dateTime";
			this.label_dateTime.Size = new System.Drawing.Size(400, 16);
			this.label_dateTime.TabIndex = 18;
			this.label_dateTime.Text = "label2";
			// 
			// label_property
			// 
			this.label_property.Location = new System.Drawing.Point(8, 64);
			this.label_property.Name = "label_property";
			this.label_property.Size = new System.Drawing.Size(400, 16);
			this.label_property.TabIndex = 19;
			this.label_property.Text = "label3";
			// 
			// listBox_trackPoint
			// 
			this.listBox_trackPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listBox_trackPoint.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBox_trackPoint.FormattingEnabled = true;
			this.listBox_trackPoint.HorizontalScrollbar = true;
			this.listBox_trackPoint.Location = new System.Drawing.Point(4, 3);
			this.listBox_trackPoint.Name = "listBox_trackPoint";
			this.listBox_trackPoint.ScrollAlwaysVisible = true;
			this.listBox_trackPoint.Size = new System.Drawing.Size(408, 212);
			this.listBox_trackPoint.TabIndex = 20;
			this.listBox_trackPoint.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_trackPoint_DrawItem);
			this.listBox_trackPoint.SelectedIndexChanged += new System.EventHandler(this.listBox_trackPoint_SelectedIndexChanged);
			// 
			// button_deletePoint
			// 
			this.button_deletePoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_deletePoint.Location = new System.Drawing.Point(152, 223);
			this.button_deletePoint.Name = "button_deletePoint";
			this.button_deletePoint.Size = new System.Drawing.Size(104, 23);
			this.button_deletePoint.TabIndex = 21;
			this.button_deletePoint.Text = "Delete Point";
			this.button_deletePoint.UseVisualStyleBackColor = true;
			this.button_deletePoint.Click += new System.EventHandler(this.button_deletePoint_Click);
			// 
			// button_showInMap
			// 
			this.button_showInMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button_showInMap.Location = new System.Drawing.Point(8, 375);
			this.button_showInMap.Name = "button_showInMap";
			this.button_showInMap.Size = new System.Drawing.Size(104, 23);
			this.button_showInMap.TabIndex = 22;
			this.button_showInMap.Text = "Show in Map";
			this.button_showInMap.UseVisualStyleBackColor = true;
			this.button_showInMap.Click += new System.EventHandler(this.button_showInMap_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage_points);
			this.tabControl1.Controls.Add(this.tabPage_speedAcc);
			this.tabControl1.Location = new System.Drawing.Point(4, 88);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(424, 279);
			this.tabControl1.TabIndex = 23;
			// 
			// tabPage_points
			// 
			this.tabPage_points.Controls.Add(this.listBox_trackPoint);
			this.tabPage_points.Controls.Add(this.button_deletePoint);
			this.tabPage_points.Location = new System.Drawing.Point(4, 21);
			this.tabPage_points.Name = "tabPage_points";
			this.tabPage_points.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_points.Size = new System.Drawing.Size(416, 254);
			this.tabPage_points.TabIndex = 0;
			this.tabPage_points.Text = "Points";
			this.tabPage_points.UseVisualStyleBackColor = true;
			// 
			// tabPage_speedAcc
			// 
			this.tabPage_speedAcc.Controls.Add(this.label_speedAcc);
			this.tabPage_speedAcc.Controls.Add(this.pictureBox_speedAcc);
			this.tabPage_speedAcc.Location = new System.Drawing.Point(4, 21);
			this.tabPage_speedAcc.Name = "tabPage_speedAcc";
			this.tabPage_speedAcc.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage_speedAcc.Size = new System.Drawing.Size(416, 254);
			this.tabPage_speedAcc.TabIndex = 1;
			this.tabPage_speedAcc.Text = "Speed/Acc.";
			this.tabPage_speedAcc.UseVisualStyleBackColor = true;
			// 
			// label_speedAcc
			// 
			this.label_speedAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label_speedAcc.AutoSize = true;
			this.label_speedAcc.Location = new System.Drawing.Point(7, 207);
			this.label_speedAcc.Name = "label_speedAcc";
			this.label_speedAcc.Size = new System.Drawing.Size(0, 12);
			this.label_speedAcc.TabIndex = 1;
			// 
			// pictureBox_speedAcc
			// 
			this.pictureBox_speedAcc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox_speedAcc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pictureBox_speedAcc.Location = new System.Drawing.Point(4, 4);
			this.pictureBox_speedAcc.Name = "pictureBox_speedAcc";
			this.pictureBox_speedAcc.Size = new System.Drawing.Size(408, 197);
			this.pictureBox_speedAcc.TabIndex = 0;
			this.pictureBox_speedAcc.TabStop = false;
			this.pictureBox_speedAcc.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_speedAcc_MouseMove);
			this.pictureBox_speedAcc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox_speedAcc_MouseClick);
			this.pictureBox_speedAcc.SizeChanged += new System.EventHandler(this.pictureBox_speedAcc_SizeChanged);
			// 
			// button_close
			// 
			this.button_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button_close.Location = new System.Drawing.Point(124, 375);
			this.button_close.Name = "button_close";
			this.button_close.Size = new System.Drawing.Size(75, 23);
			this.button_close.TabIndex = 24;
			this.button_close.Text = "Close";
			this.button_close.UseVisualStyleBackColor = true;
			this.button_close.Visible = false;
			this.button_close.Click += new System.EventHandler(this.button_close_Click);
			// 
			// button_rename
			// 
			this.button_rename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button_rename.Location = new System.Drawing.Point(364, 8);
			this.button_rename.Name = "button_rename";
			this.button_rename.Size = new System.Drawing.Size(56, 20);
			this.button_rename.TabIndex = 25;
			this.button_rename.Text = "Rename";
			this.button_rename.UseVisualStyleBackColor = true;
			this.button_rename.Visible = false;
			// 
			// TrackDialog
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(432, 399);
			this.Controls.Add(this.button_rename);
			this.Controls.Add(this.button_close);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.button_showInMap);
			this.Controls.Add(this.label_property);
			this.Controls.Add(this.label_dateTime);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox_name);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Location = new System.Drawing.Point(100, 100);
			this.Name = "TrackDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Track Property";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrackDialog_FormClosing);
			this.Resize += new System.EventHandler(this.TrackDialog_Resize);
			this.tabControl1.ResumeLayout(false);
			this.tabPage_points.ResumeLayout(false);
			this.tabPage_speedAcc.ResumeLayout(false);
			this.tabPage_speedAcc.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_speedAcc)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Handlers get this dialog and the DialogResult it has when FormClosing fires.
		/// </summary>
		public delegate void TrackDialogClosingEventHandler(object sender,DialogResult result);
		public event TrackDialogClosingEventHandler OnTrackDialogClosing = null;

		/// <summary>
		/// Pixels kept free at the left for the km/h labels and at the right for the G labels. The
		/// plot runs from x=32 to width-24, and mouseToPointIndex uses the same bounds so hover and
		/// click match the drawing.
		/// </summary>
		private const int speedTitleWidth = 32;
		private const int accTitleWidth = 24;

		/// <summary>
		/// Filled by newTrack.CopyTo in initialize and not changed afterwards by this dialog.
		/// </summary>
		private GpxTrack orgTrack = null;
		/// <summary>
		/// The caller's own track object: renames and point deletions are applied to it directly.
		/// </summary>
		private GpxTrack newTrack = null;
		/// <summary>
		/// Set only by a point deletion. button_OK_Click reads it to choose between OK and Cancel
		/// when the name is unchanged.
		/// </summary>
		private bool isChanged = false;
		private bool isEditable = false;
		private MapViewForm mapViewForm = null;

		public GpxTrack NewTrack
		{
			get
			{
				return this.newTrack;
			}
		}

		public GpxTrack OrgTrack
		{
			get
			{
				return this.orgTrack;
			}
		}

		/// <summary>
		/// Bitmap shown by pictureBox_speedAcc. The SizeChanged handler replaces it and disposes
		/// the old one.
		/// </summary>
		private Bitmap speedCanvas = null;

		private Font defaultFont = new Font("MS UI Gothic", 8.0f);
		private Brush bgBrush = new SolidBrush(Color.White);
		private Brush speedBrush = new SolidBrush(Color.Black);
		private Pen speedPen = new Pen(new SolidBrush(Color.Black),1);
		private Brush accelerationBrush = new SolidBrush(Color.Red);
		private Pen accelerationPen = new Pen(new SolidBrush(Color.Red),1);
		private Brush sideAccBrush = new SolidBrush(Color.Green);
		private Pen sideAccPen = new Pen(new SolidBrush(Color.Green),1);
		private Brush guideBrush = new SolidBrush(Color.LightGreen);
		private Pen guidePen = new Pen(new SolidBrush(Color.LightGreen),1);


		public TrackDialog()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			this.speedCanvas = new Bitmap(this.pictureBox_speedAcc.Width,this.pictureBox_speedAcc.Height);
			this.pictureBox_speedAcc.Image = this.speedCanvas;
		}

		public System.Windows.Forms.DialogResult ShowModal(GpxTrack target,MapViewForm mapViewForm,bool isEditable)
		{
			// initialize must run before updateAll, because updateAll reads newTrack.
			initialize(target,mapViewForm,isEditable);
			this.updateAll();
			return this.ShowDialog();
		}

		public void Show(GpxTrack target,MapViewForm mapViewForm,bool isEditable)
		{
			initialize(target,mapViewForm,isEditable);
			this.updateAll();
			base.Show();
		}

		private void initialize(GpxTrack target,MapViewForm mapViewForm,bool isEditable)
		{
			this.newTrack = target;
			this.orgTrack = new GpxTrack();
			// Copies from the edited track into the new orgTrack, not the other way round.
			this.newTrack.CopyTo(this.orgTrack);
			this.isChanged = false;
			this.isEditable = isEditable;

			this.textBox_name.Enabled = isEditable;
			this.button_deletePoint.Visible = isEditable;
			this.mapViewForm = mapViewForm;
		}

		private void updateAll()
		{
			// name
			this.textBox_name.Text = this.newTrack.Name;

			//date/time
			if(this.newTrack.Points.Count > 0){
				// The range shown runs from the first point's time to the last point's time.
				DateTime top = GpxUtil.StrToDateTime(this.newTrack.Points[0].Time);
				DateTime end = GpxUtil.StrToDateTime(this.newTrack.Points[this.newTrack.Points.Count - 1].Time);
				this.label_dateTime.Text = top.ToString("yyyy/MM/dd HH:mm:ss")+" -> "+end.ToString("yyyy/MM/dd HH:mm:ss");
			}else{
				this.label_dateTime.Text = "-";
			}

			// property
			double length = this.newTrack.Length() / 1000.0;
			double time = this.newTrack.TimeMinutes();
			// Average speed is km per minute times 60, e.g. 12 km over 30 min gives 12 / 30 * 60 =
			// 24 km/h. A track with no elapsed time shows zero.
			string msg = String.Format("Track Length : {0:F2}km  Time : {1:F2}min.  Ave.Speed : {2:F2}km/h",length,time,(time > 0 ? length / time * 60.0 : 0.0));
			this.label_property.Text = msg;

			this.setupPointList();
			this.updateSpeedCanvas();
		}

		private void setupPointList()
		{
			// Clearing the items drops the selection. SelectedIndexChanged enables the button
			// again when a row is chosen.
			this.button_deletePoint.Enabled = false;
			this.listBox_trackPoint.BeginUpdate();
			this.listBox_trackPoint.Items.Clear();
			foreach(GpxTrackPoint p in this.newTrack.Points){
				// The point objects themselves are the items, and DrawItem casts them back to
				// GpxTrackPoint.
				this.listBox_trackPoint.Items.Add(p);
			}
			this.listBox_trackPoint.EndUpdate();
		}

		private void updateSpeedCanvas()
		{
			if(this.newTrack == null){
				return;
			}
			Graphics g = Graphics.FromImage(this.speedCanvas);

			// 背景初期化
			g.FillRectangle(this.bgBrush,0,0,this.speedCanvas.Width,this.speedCanvas.Height);

			// 描画サイズ
			int width = this.pictureBox_speedAcc.Width;
			int height = this.pictureBox_speedAcc.Height;
			int leftWidth = TrackDialog.speedTitleWidth;
			// rightWidth is the x coordinate of the plot's right edge, not a width.
			int rightWidth = width - TrackDialog.accTitleWidth;

			// 0Gライン Y座標
			double zeroGY =  height/2.0;
			// 1Gライン Y座標
			double g1Y = height/4.0;
			// -1Gライン Y座標
			double minus1GY = height*3.0/4.0;

			// 1ポイント描画幅
			double pointWidth = rightWidth - leftWidth;
			// With no points the whole span is used. For example, width 408 gives a plot from 32
			// to 384, so 352 px, and 100 points give 3.52 px per point.
			if(this.newTrack.Points.Count > 0){
				pointWidth = (double)(rightWidth - leftWidth) / this.newTrack.Points.Count;
			}


			// ガイド描画 : 速度／加速度0ラインを描く
			g.DrawLine(this.guidePen, leftWidth, (int)zeroGY, rightWidth, (int)zeroGY);
			g.DrawLine(this.guidePen, leftWidth, (int)g1Y, rightWidth, (int)g1Y);
			g.DrawLine(this.guidePen, leftWidth, (int)minus1GY, rightWidth, (int)minus1GY);

			g.DrawLine(this.guidePen, leftWidth, 0, leftWidth, height);
			g.DrawLine(this.guidePen, rightWidth, 0, rightWidth, height);

			// 速度グラフ
			// description(left)
			int comY = - (this.defaultFont.Height / 2);
			// Speed shares the G lines: 150 km/h at the quarter line, 100 at the middle, 50 at
			// three quarters, and 0 at the bottom.
			g.DrawString("150", this.defaultFont, this.speedBrush, 2, (int)g1Y + comY);
			g.DrawString("100", this.defaultFont, this.speedBrush, 2, (int)zeroGY + comY);
			g.DrawString(" 50", this.defaultFont, this.speedBrush, 2, (int)minus1GY + comY);
			g.DrawString("(km/h)", this.defaultFont, this.speedBrush, 2, height - 12);

			// 加速度グラフ
			// description(right)
			g.DrawString("1G", this.defaultFont, this.accelerationBrush, width - 20, (int)g1Y + comY);
			g.DrawString("0G", this.defaultFont, this.accelerationBrush, width - 20, (int)zeroGY + comY);
			g.DrawString("-1G", this.defaultFont, this.accelerationBrush, width - TrackDialog.accTitleWidth, (int)minus1GY + comY);

			// 注釈
			g.DrawString("Speed", this.defaultFont, this.speedBrush, 2, 2);
			g.DrawString("Acceleration", this.defaultFont, this.accelerationBrush, 2, 12);
			g.DrawString("SideForce", this.defaultFont, this.sideAccBrush, 2, 22);

			// 選択点の位置
			int selectedIndex = this.listBox_trackPoint.SelectedIndex;
			// Vertical marker at leftWidth + index * pointWidth, the same x the loop gives that
			// point.
			if(selectedIndex > 0){
				g.DrawLine(this.guidePen, leftWidth + (int)(selectedIndex * pointWidth), 0, leftWidth + (int)(selectedIndex * pointWidth), height);
			}

			// The first segment starts at the left edge, at 0 km/h and 0G. The loop starts at i=1,
			// so point 0 has no value plotted.
			int preSpeedY = height;
			int preGY = (int)zeroGY;
			int preSideAccY = (int)zeroGY;
			int preX = leftWidth;

			for(int i = 1;i < this.newTrack.Points.Count;i++){
				GpxTrackPoint p = this.newTrack.Points[i];

				// 線のX座標
				int x = (int)(leftWidth + i * pointWidth);

				// Y座標(スピード)
				int speedY = (int)(height - p.Speed * 3600.0 * (height - zeroGY) / 1000.0 / 100.0);

				// 高さを0以上height以下に
				if(speedY < 0){
					speedY = 0;
				}
				if(speedY > height){
					speedY = height;
				}
				// グラフを描き込む
				g.DrawLine(this.speedPen, preX, preSpeedY, x, speedY); 


				// Y座標(G)
				int gY = (int)(zeroGY - (p.Acceleration / 9.8) * (zeroGY - g1Y));
				// 高さを0以上height以下に
				if(gY < 0){
					gY = 0;
				}
				if(gY > height){
					gY = height;
				}
				// グラフを描き込む
				g.DrawLine(this.accelerationPen, preX, preGY, x, gY);

				// Y座標(SideG)
				int sideAccY = (int)(zeroGY - (p.SideAcc / 9.8) * (zeroGY - g1Y));
				// 高さを0以上height以下に
				if(sideAccY < 0){
					sideAccY = 0;
				}
				if(sideAccY > height){
					sideAccY = height;
				}
				// グラフを描き込む
				g.DrawLine(this.sideAccPen, preX, preSideAccY, x, sideAccY);


				preX = x;
				preSpeedY = speedY;
				preGY = gY;
				preSideAccY = sideAccY;
			}
			// The Graphics is released before Refresh so the picture box repaints the finished
			// bitmap.
			g.Dispose();
			this.pictureBox_speedAcc.Refresh();
		}


		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// button_OK already set DialogResult to OK before Click runs. Read-only mode gives
			// Cancel. A changed name is written and keeps OK. An unchanged name with no deletion
			// gives Cancel, and a deletion alone keeps OK.
			if(!this.isEditable)
			{
				this.DialogResult = DialogResult.Cancel;
			}else if(!this.newTrack.Name.Equals(this.textBox_name.Text)){
				this.newTrack.Name = this.textBox_name.Text;
			}else if(!this.isChanged){
				this.DialogResult = DialogResult.Cancel;
			}

			// Close raises FormClosing, which passes the final DialogResult to
			// OnTrackDialogClosing.
			this.Close();
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.CancelClose();
		}

		public void CancelClose()
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void button_deletePoint_Click(object sender, System.EventArgs e)
		{
			// updateAll clears the list, which resets the scroll position and the selection, so
			// both are saved here.
			int visibleFirstIndex = this.listBox_trackPoint.TopIndex;
			int index = this.listBox_trackPoint.SelectedIndex;

			if(index < 0){
				return;
			}
			this.newTrack.RemovePoint(index);

			// updateAll refills the list and the labels; the name being typed is kept.
			string name = this.textBox_name.Text;
			// updateAll also rewrites textBox_name from newTrack.Name, so an unsaved edit is
			// restored on the next line.
			this.updateAll();
			this.textBox_name.Text = name;

			// スクロール再現
			this.listBox_trackPoint.TopIndex = visibleFirstIndex;

			// 選択再現
			while(index >= this.newTrack.Points.Count){
				index--;
			}
			// Setting the index raises SelectedIndexChanged, which selects the point on the map
			// and redraws the graph.
			this.listBox_trackPoint.SelectedIndex = index;

			this.isChanged = true;

			this.mapViewForm.UpdateMapView();
		}

		private void listBox_trackPoint_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if(e.Index < 0){
				return;
			}
			GpxTrackPoint item = (GpxTrackPoint)((ListBox)sender).Items[e.Index];
			Brush backBrush = null;
			Brush foreBrush = null;

			// Points with negative speed, speed above 83 m/s (about 299 km/h), or negative time
			// delta are drawn red on white, and white on red when selected.
			if((item.Speed < 0.0) || (item.Speed > 83.0) || (item.DeltaTimeSec < 0.0)){
				if((e.State & DrawItemState.Selected) != DrawItemState.Selected){
					// 非選択状態
					backBrush = new SolidBrush(Color.White);
					foreBrush = new SolidBrush(Color.Red);
				}else{
					// 選択状態
					backBrush = new SolidBrush(Color.Red);
					foreBrush = new SolidBrush(Color.White);
				}
			}else{
				// 背景色の描画
				backBrush = new SolidBrush(e.BackColor);
				foreBrush = new SolidBrush(e.ForeColor);
			}
			e.Graphics.FillRectangle(backBrush,e.Bounds);

			// テキストの描画
			String itemText = item.ListItem();
			e.Graphics.DrawString(itemText,e.Font,foreBrush,e.Bounds);

			// The brushes are created for each item, so they are disposed after each draw.
			backBrush.Dispose();
			foreBrush.Dispose();

			// フォーカスの描画
			e.DrawFocusRectangle();
		}

		private void listBox_trackPoint_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = this.listBox_trackPoint.SelectedIndex;
			this.button_deletePoint.Enabled = index >= 0;

			if(index < 0){
				return;
			}
			// Reached from list clicks, graph clicks and the reselection after a deletion.
			this.mapViewForm.SelectSubItem(this.newTrack.Points[index]);

			this.updateSpeedCanvas();
		}

		private void button_showInMap_Click(object sender, System.EventArgs e)
		{
			LatLonLimit limit = new LatLonLimit();
			// The fresh limit is filled by the track, and the value UpdateLatLonLimit returns
			// becomes the map's view range.
			this.mapViewForm.SetViewRange(this.newTrack.UpdateLatLonLimit(limit));
		}

		private void pictureBox_speedAcc_SizeChanged(object sender, System.EventArgs e)
		{
			Control grph = sender as Control;
			// A minimized form can report zero size, and new Bitmap with a zero dimension throws.
			if(grph.Width <= 0 || grph.Height <= 0){
				return;
			}

			Bitmap oldCanvas = this.speedCanvas;
			this.speedCanvas = new Bitmap(grph.Width,grph.Height);
			// The new image is assigned before the old one is disposed, so the picture box never
			// holds a disposed bitmap.
			this.pictureBox_speedAcc.Image = this.speedCanvas;
			if(oldCanvas != null){
				oldCanvas.Dispose();
			}
			this.updateSpeedCanvas();
		}

		private void TrackDialog_Resize(object sender, System.EventArgs e)
		{
			// Keeps the dialog at least 320 by 280 pixels.
			if(this.Bounds.Width < 320){
				this.Bounds = new Rectangle(this.Bounds.X,this.Bounds.Y,320,this.Bounds.Height);
			}
			if(this.Bounds.Height < 280){
				this.Bounds = new Rectangle(this.Bounds.X,this.Bounds.Y,this.Bounds.Width,280);
			}
		}

		private void pictureBox_speedAcc_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int index = this.mouseToPointIndex(e);
			if(index < 0){
				return;
			}
			GpxTrackPoint p = this.newTrack.Points[index];
			// Shows km/h (m/s × 3.6) and both forces in G (m/s² / 9.8).
			this.label_speedAcc.Text = String.Format("{0:F2}km/h Acceleration:{1:F4}G/SideForce:{2:F4}G",p.Speed * 3600.0 / 1000.0,p.Acceleration / 9.8, p.SideAcc / 9.8);

		}

		private void pictureBox_speedAcc_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int index = this.mouseToPointIndex(e);
			if(index < 0){
				return;
			}
			this.listBox_trackPoint.SelectedIndex = index;
		}

		/// <summary>
		/// Returns -1 for an empty or single-point track, and for x on or outside the plot edges.
		/// For example, with a 352 px plot, 100 points and e.X=100: (100-32) / 3.52 = 19.3, which
		/// gives index 19. Because e.X is below rightWidth, the result stays below Count.
		/// </summary>
		private int mouseToPointIndex(MouseEventArgs e)
		{
			// return : -1 : selection invalid
			if(this.newTrack.Points.Count == 0){
				return -1;
			}

			int leftWidth = TrackDialog.speedTitleWidth;
			if(e.X <= leftWidth){
				return -1;
			}

			int rightWidth = this.pictureBox_speedAcc.Width - TrackDialog.accTitleWidth;
			if(e.X >= rightWidth){
				return -1;
			}

			if(this.newTrack.Points.Count == 1){
				return -1;
			}

			double pointWidth = (double)(rightWidth - leftWidth) / this.newTrack.Points.Count;

			return (int)((e.X - leftWidth) / pointWidth);
		}

		/// <summary>
		/// The designer hides this button.
		/// </summary>
		private void button_close_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void TrackDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(this.OnTrackDialogClosing != null){
				this.OnTrackDialogClosing(this, this.DialogResult);
			}
			// Passing null clears the map selection made from this dialog.
			this.mapViewForm.SelectSubItem(null);
		}
	}
}
