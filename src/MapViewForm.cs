/*
 * Draws GPX waypoints, routes and tracks onto an off-screen bitmap shown in a picture box, as a
 * flat projection around a center latitude/longitude at a chosen scale. Every change of center,
 * scale, selection, data or layer checkbox ends in updateMapView, which repaints from scratch and
 * rebuilds the hit list that mouse-down searches for points near the cursor. Panning comes from
 * dragging the canvas, holding arrow buttons that a timer polls, double-clicking, or the context
 * menu; zooming steps through a fixed list of scale values in a combo box. getCanvasLocation and
 * canvasXToLon/canvasYToLat are the two directions of one mapping, both measured from the picture
 * box's center.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GpxEditor
{
	public class MapViewForm : System.Windows.Forms.Form
	{
		private GpxEditorForm gpxEditorForm;

		private Bitmap mainCanvas;

		/// <summary>
		/// Compared by reference against waypoints, routes and tracks while drawing; the match gets
		/// the yellow highlight.
		/// </summary>
		private object selectedItem;
		/// <summary>
		/// Compared by reference against track points only; the matching point gets a light-blue
		/// disc.
		/// </summary>
		private object selectedSubItem;

		private GpxData gpxData;
		/// <summary>
		/// Drawn under gpxData in paler colors and never added to hitInfos, so its points cannot be
		/// picked with the mouse.
		/// </summary>
		private GpxData gpxBuffer;

		private const int scalePixels = 100;

		/// <summary>
		/// Canvas pixels per unit of distance; scalePixels / scale is the value shown in the combo
		/// box and on the scale bar, so the default 0.1 gives 1000, labelled "1km".
		/// </summary>
		private double scale = 0.1;
		/// <summary>
		/// Descending, so a higher combo index means a closer view; each entry is a scalePixels /
		/// scale value, and scale is recovered as 100 / entry.
		/// </summary>
		private int[] scaleValues = {100000, 70000, 50000, 30000, 20000, 15000, 10000, 7000, 5000, 3000, 2000, 1500, 1000, 700, 500, 300, 200, 150, 100, 70, 50, 30};

		private double centerLat = 35.6896;
		private double centerLon = 139.6919;

		private Font defaultFont;
		private Brush blackBrush;
		private Pen blackPen1;
		private Pen blackPen2;
		private Brush bgBrush;

		private Font currentFont;
		private Brush currentBrush;
		private Pen currentPen;

		private Brush selectedBrush;
		private Pen selectedPen;

		private Brush subSelectedBrush;

		private Brush guideBrush;
		private Pen guidePen;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox_mainCanvas;

		/// <summary>
		/// PointInfo entries for gpxData only, replaced on every redraw so positions always match
		/// the bitmap last drawn.
		/// </summary>
		private System.Collections.ArrayList hitInfos;
		/// <summary>
		/// Half-width in pixels of the square around the cursor that counts as a hit.
		/// </summary>
		private const float hitRange = 2;

		/// <summary>
		/// Set on button mouse-down and cleared on mouse-up; timer_scroll_Tick polls these to pan
		/// while a button is held.
		/// </summary>
		private bool isLeftButtonOn = false;
		private bool isRightButtonOn = false;
		private bool isUpButtonOn = false;
		private bool isDownButtonOn = false;

		/// <summary>
		/// Restores bounds, center, scale and layer toggles; a checkbox whose value changes redraws
		/// through its CheckedChanged handler, then the final updateMapView covers the new center
		/// and scale.
		/// </summary>
		public void SetSettings(GpxEditorSettings settings)
		{
			Rectangle newBounds = new Rectangle(settings.mapViewX, settings.mapViewY, settings.mapViewWidth, settings.mapViewHeight);
			this.Bounds = newBounds;

			this.centerLat = settings.mapViewCenterLat;
			this.centerLon = settings.mapViewCenterLon;
			this.scale = settings.mapViewScale;
			this.checkBox_wayPoints.Checked = settings.mapViewWaypointDisplay;
			this.checkBox_routes.Checked = settings.mapViewRouteDisplay;
			this.checkBox_tracks.Checked = settings.mapViewTrackDisplay;

			this.updateMapView();
		}

		/// <summary>
		/// Writes into the caller's object and returns that same object.
		/// </summary>
		public GpxEditorSettings UpdateSettings(GpxEditorSettings settings)
		{
			settings.mapViewX = this.Bounds.X;
			settings.mapViewY = this.Bounds.Y;
			settings.mapViewWidth = this.Bounds.Width;
			settings.mapViewHeight = this.Bounds.Height;

			settings.mapViewCenterLat = this.centerLat;
			settings.mapViewCenterLon = this.centerLon;
			settings.mapViewScale = this.scale;
			settings.mapViewWaypointDisplay = this.checkBox_wayPoints.Checked;
			settings.mapViewRouteDisplay = this.checkBox_routes.Checked;
			settings.mapViewTrackDisplay = this.checkBox_tracks.Checked;

			return settings;
		}

		public void SetCenter(double lat, double lon)
		{
			this.centerLat = lat;
			this.centerLon = lon;

			this.updateMapView();
		}

		/// <summary>
		/// The center moves to the box midpoint first, so both corners are projected around the new
		/// center and longitude uses its latitude.
		/// </summary>
		public void SetViewRange(LatLonLimit latLonLimit)
		{
			this.centerLat = (latLonLimit.MaxLat + latLonLimit.MinLat) / 2.0;
			this.centerLon = (latLonLimit.MaxLon + latLonLimit.MinLon) / 2.0;

			PointF p0 = getCanvasLocation(latLonLimit.MaxLat, latLonLimit.MinLon);
			PointF p1 = getCanvasLocation(latLonLimit.MinLat, latLonLimit.MaxLon);

			// Span of the box as a fraction of the canvas width; 2.5 means the box is two and a
			// half canvases wide at the current scale.
			double dx = (p1.X - p0.X) / this.mainCanvas.Width;
			double dy = (p1.Y - p0.Y) / this.mainCanvas.Height;

			double offset = dx;
			if (dy > dx)
			{
				offset = dy;
			}

			// scale / offset is the scale that would fit the larger span exactly; e.g. scale 0.1
			// and offset 2.5 give 0.04, so candidateScale is 2500.
			int candidateScale = (int)(scalePixels / (this.scale / offset));
			int i;
			// Stops at the first entry below candidateScale, so i-1 is the smallest listed value
			// not below it: 2500 stops at 2000 and picks 3000.
			for (i = 1; i < this.scaleValues.Length; i++)
			{
				if (candidateScale > this.scaleValues[i])
				{
					break;
				}
			}

			// A candidate above 100000 still picks 100000; one at or below 30, including 0 from a
			// single point, runs the loop out and picks 30.
			this.scale = (double)scalePixels / this.scaleValues[i-1];

			this.updateMapView();
		}

		public void SelectItem(object item)
		{
			this.selectedItem = item;
			this.updateMapView();
		}

		public void SelectSubItem(object item)
		{
			this.selectedSubItem = item;
			this.updateMapView();
		}

		private bool _mouseDragging = false;
		private object draggingItem;
		private object draggingSubItem;
		private double _mouseDownLat;
		private double _mouseDownLon;
		private double _mouseDownCenterLat;
		private double _mouseDownCenterLon;

		private System.Windows.Forms.ComboBox comboBox_scale;
		private System.Windows.Forms.Button button_left;
		private System.Windows.Forms.Button button_up;
		private System.Windows.Forms.Button button_down;
		private System.Windows.Forms.Button button_right;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer timer_scroll;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_canvas;
		private System.Windows.Forms.ToolStripMenuItem toCenterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addWayPointToolStripMenuItem;
		
		/// <summary>
		/// Assigning new data clears both selections, since they refer to items of the old data.
		/// </summary>
		public GpxData GpxData
		{
			get
			{
				return this.gpxData;
			}
			
			set
			{
				this.gpxData = value;
				this.selectedItem = null;
				this.selectedSubItem = null;
				this.updateMapView();
			}
		}
		
		public GpxData GpxBuffer
		{
			get
			{
				return this.gpxBuffer;
			}
			
			set
			{
				this.gpxBuffer = value;
				this.selectedItem = null;
				this.selectedSubItem = null;
				this.updateMapView();
			}
		}
		
		/// <summary>
		/// Fonts, brushes and pens are created before InitializeComponent, because the canvas
		/// SizeChanged handler can already call updateMapView while the controls are built.
		/// </summary>
		public MapViewForm(GpxEditorForm parent)
		{
			defaultFont = new Font("MS UI Gothic", 8);
			blackBrush = new SolidBrush(Color.Black);
			blackPen1 = new Pen(blackBrush, 1);
			blackPen2 = new Pen(blackBrush, 2);

			bgBrush = new SolidBrush(Color.White);
			
			guideBrush = new SolidBrush(Color.LightGreen);
			guidePen = new Pen(guideBrush, 1);
			
			InitializeComponent();

			this.gpxEditorForm = parent;
			
			foreach (int value in scaleValues)
			{
				this.comboBox_scale.Items.Add(value);
			}

			// Replaces the bitmap with one matching the picture box's size after layout.
			this.mainCanvas = new Bitmap(this.pictureBox_mainCanvas.Width, this.pictureBox_mainCanvas.Height);
			this.pictureBox_mainCanvas.Image = this.mainCanvas;

			this.updateMapView();

			// Started last, so no scroll tick reaches a form without a canvas.
			this.timer_scroll.Start();
		}

		public void UpdateMapView()
		{
			this.updateMapView();
		}
		
		private void updateMapView()
		{
			// With a DropDownList combo this selects the item whose text matches the current
			// scale, if one exists.
			this.comboBox_scale.Text = Convert.ToString((int)(scalePixels / this.scale));

			Graphics g = Graphics.FromImage(this.mainCanvas);
			// draw background
			g.FillRectangle(this.bgBrush, 0, 0, this.mainCanvas.Width, this.mainCanvas.Height);

			// Rebuilt while drawing, so hit testing only sees the data points drawn in this pass.
			this.hitInfos = new ArrayList();

			// draw guideline
			int cw = this.pictureBox_mainCanvas.Width;
			int ch = this.pictureBox_mainCanvas.Height;
			int cw2 = cw / 2;
			int ch2 = ch / 2;
			g.DrawLine(this.guidePen, cw2, 0, cw2, ch);
			g.DrawLine(this.guidePen, 0, ch2, cw, ch2);
			g.DrawString(string.Format("{0:F4}", this.centerLat), this.defaultFont, this.guideBrush, 4, ch2 - 12);
			g.DrawString(string.Format("{0:F4}", this.centerLon), this.defaultFont, this.guideBrush, cw2 + 4, 4);
			
			// draw each objects
			double deltaLat = GpxUtil.YToDeltaLat(mainCanvas.Height / 2 / this.scale);
			// Half the canvas height and width in distance units, turned into degrees around the
			// center, give the visible box used to skip waypoints and to cut route and track
			// lines.
			double deltaLon = GpxUtil.XToDeltaLon(mainCanvas.Width / 2 / this.scale, this.centerLat);
			double maxLat = this.centerLat + deltaLat;
			double minLat = this.centerLat - deltaLat;
			double maxLon = this.centerLon + deltaLon;
			double minLon = this.centerLon - deltaLon;

			// The buffer is drawn first, so gpxData lies on top of it.
			if (this.gpxBuffer != null)
			{
				// The selection brushes are made in both branches, since the draw methods read
				// them whenever either data set is drawn.
				this.selectedBrush = new SolidBrush(Color.Yellow);
				this.selectedPen = new Pen(this.selectedBrush, 5);
				this.subSelectedBrush = new SolidBrush(Color.LightBlue);

				if (checkBox_wayPoints.Checked)
				{
					this.currentFont = this.defaultFont;
					this.currentBrush = new SolidBrush(Color.Gray);
					this.currentPen = new Pen(this.currentBrush, 1);
					this.drawWayPoints(g, this.gpxBuffer.WayPoints, maxLat, minLat, maxLon, minLon, null);
				}
			
				if (checkBox_routes.Checked)
				{
					this.currentBrush = new SolidBrush(Color.Pink);
					this.currentPen = new Pen(this.currentBrush, 1);
					this.currentPen.CustomEndCap = new AdjustableArrowCap(3, 4);
					this.drawRoutes(g, this.gpxBuffer.Routes, maxLat, minLat, maxLon, minLon, null);
				}
			
				if (checkBox_tracks.Checked)
				{
					this.currentBrush = new SolidBrush(Color.Blue);
					this.currentPen = new Pen(this.currentBrush, 1);
					this.drawTracks(g, this.gpxBuffer.Tracks, maxLat, minLat, maxLon, minLon, null);
				}
			}

			if (this.gpxData != null)
			{
				this.selectedBrush = new SolidBrush(Color.Yellow);
				this.selectedPen = new Pen(this.selectedBrush, 5);
				this.subSelectedBrush = new SolidBrush(Color.LightBlue);
				
				if (checkBox_wayPoints.Checked)
				{
					this.currentFont = this.defaultFont;
					this.currentBrush = this.blackBrush;
					this.currentPen = this.blackPen1;
					this.drawWayPoints(g, this.gpxData.WayPoints, maxLat, minLat, maxLon, minLon, this.hitInfos);
				}
			
				if (checkBox_routes.Checked)
				{
					this.currentBrush = new SolidBrush(Color.Magenta);
					this.currentPen = new Pen(this.currentBrush, 1);
					this.currentPen.CustomEndCap = new AdjustableArrowCap(3, 4);
					this.drawRoutes(g, this.gpxData.Routes, maxLat, minLat, maxLon, minLon, this.hitInfos);
				}
			
				if (checkBox_tracks.Checked)
				{
					this.currentBrush = blackBrush;
					this.currentPen = blackPen1;
					this.drawTracks(g, this.gpxData.Tracks, maxLat, minLat, maxLon, minLon, this.hitInfos);
				}
			}

			// draw scaleline
			double cl = this.mainCanvas.Width - scalePixels - 8;
			double pl = this.mainCanvas.Height - 8;

			g.DrawLine(blackPen2, (float)cl, (float)pl, (float)cl, (float)pl-4);
			g.DrawLine(blackPen2, (float)cl, (float)pl, (float)(cl + scalePixels), (float)pl);
			g.DrawLine(blackPen2, (float)(cl + scalePixels), (float)pl, (float)(cl + scalePixels), (float)pl-4);

			int meters = (int)(scalePixels / scale);
			string scaleText = "";
			// E.g. 1500 prints "1.5km" and 700 prints "700m".
			if (meters >= 1000)
			{
				scaleText = Convert.ToString(meters / 1000.0) + "km";
			}
			else
			{
				scaleText = Convert.ToString(meters) + "m";
			}
			g.DrawString(scaleText, this.defaultFont, this.blackBrush, new PointF((float)cl+32, (float)pl-12));
			g.Dispose();

			this.pictureBox_mainCanvas.Refresh();
		}

		/// <summary>
		/// Only waypoints inside the visible box are drawn; pointInfos is null for buffer data, so
		/// nothing is made hittable.
		/// </summary>
		private void drawWayPoints(Graphics g, List<GpxWayPoint> points, double maxLat, double minLat, double maxLon, double minLon, ArrayList pointInfos)
		{
			foreach (GpxWayPoint wp in points)
			{
				if (wp.DLat > maxLat || wp.DLat < minLat || wp.DLon > maxLon || wp.DLon < minLon)
				{
					continue;
				}

				this.drawWayPoint(g, wp, pointInfos);
			}
		}

		private void drawWayPoint(Graphics g, GpxWayPoint wp, ArrayList pointInfos)
		{
			PointF p = this.getCanvasLocation(wp.DLat, wp.DLon);

			// The filled square goes down first, so the cross and label are drawn over it.
			if (wp == this.selectedItem)
			{
				g.FillRectangle(this.selectedBrush, p.X - 2, p.Y - 2, 4, 4);
			}

			g.DrawLine(this.currentPen, p.X - 2, p.Y - 2, p.X + 2, p.Y + 2);
			g.DrawLine(this.currentPen, p.X + 2, p.Y - 2, p.X - 2, p.Y + 2);
			g.DrawString(wp.Name, this.currentFont, this.currentBrush, new PointF(p.X + 4, p.Y - 4));

			if (pointInfos != null)
			{
				PointInfo pi = new PointInfo(p.X, p.Y, wp, null);
				pointInfos.Add(pi);
			}
		}

		private void drawRoutes(Graphics g, List<GpxRoute> routes, double maxLat, double minLat, double maxLon, double minLon, ArrayList pointInfos)
		{
			foreach (GpxRoute route in routes)
			{
				drawRoute(g, route, maxLat, minLat, maxLon, minLon, pointInfos);
			}
		}

		/// <summary>
		/// Builds one canvas point per route point, where PointF.Empty marks a point whose
		/// neighbouring segments are not drawn; a line is drawn only between two non-empty
		/// neighbours.
		/// </summary>
		private void drawRoute(Graphics g, GpxRoute route, double maxLat, double minLat, double maxLon, double minLon, ArrayList pointInfos)
		{
			PointF[] points = new PointF[route.Points.Count];
			// True exactly when the previous point was inside the visible box.
			bool invisible = false;

			for (int i = 0; i < route.Points.Count; i++)
			{
				GpxRoutePoint rp = route.Points[i];
				if (rp.DLat > maxLat || rp.DLat < minLat || rp.DLon > maxLon || rp.DLon < minLon)
				{
					// An outside point right after an inside one keeps its real position so the
					// line leaving the view is drawn, but it gets no hit entry.
					if (invisible)
					{
						//　invisible-invisible
						points[i] = this.getCanvasLocation(rp.DLat, rp.DLon);
					}
					else
					{
						// invisible-visible
						if (i < route.Points.Count - 1)
						{
							GpxRoutePoint rp2 = route.Points[i+1];
							// An outside point is also kept when the next point is inside, so the
							// line entering the view is drawn; e.g. out, in, out, out keeps the
							// first three and empties the fourth.
							if (rp2.DLat <= maxLat && rp2.DLat >= minLat && rp2.DLon <= maxLon && rp2.DLon >= minLon)
							{
								points[i] = this.getCanvasLocation(rp.DLat, rp.DLon);
								if (pointInfos != null)
								{
									PointInfo pi = new PointInfo(points[i].X, points[i].Y, route, rp);
									pointInfos.Add(pi);
								}
							}
							else
							{
								points[i] = PointF.Empty;
							}
						}
						else
						{
							points[i] = PointF.Empty;
						}
					}
					invisible = false;
				}
				else
				{
					points[i] = this.getCanvasLocation(rp.DLat, rp.DLon);
					if (pointInfos != null)
					{
						PointInfo pi = new PointInfo(points[i].X, points[i].Y, route, rp);
						pointInfos.Add(pi);
					}
					invisible = true;
				}
			}

			// The 5 px yellow line is drawn before the thin route line, so it shows as a halo
			// around it.
			if (route == this.selectedItem)
			{
				for (int i = 0; i < points.Length - 1; i++)
				{
					if (points[i] != PointF.Empty && points[i+1] != PointF.Empty)
					{
						g.DrawLine(this.selectedPen, points[i], points[i+1]);
					}
				}
			}

			for (int i = 0; i < points.Length - 1; i++)
			{
				if (points[i] != PointF.Empty && points[i+1] != PointF.Empty)
				{
					g.DrawLine(this.currentPen, points[i], points[i+1]);
				}
			}

			// Point dots appear only from scale 0.1 up, that is 1000 per 100 px or closer.
			if (this.scale >= 0.1)
			{
				foreach (PointF p in points)
				{
					if (p != PointF.Empty)
					{
						g.FillPie(this.currentBrush, p.X - 2, p.Y - 2, 4, 4, 0, 360);
					}
				}
			}
		}

		private void drawTracks(Graphics g, List<GpxTrack> tracks, double maxLat, double minLat, double maxLon, double minLon, ArrayList pointInfos)
		{
			foreach (GpxTrack track in tracks)
			{
				this.drawTrack(g, track, maxLat, minLat, maxLon, minLon, pointInfos);
			}
		}

		/// <summary>
		/// Clips points into canvas positions by the same rules as drawRoute; differs in marking
		/// the sub-selected point and in thinning dots at coarser scales.
		/// </summary>
		private void drawTrack(Graphics g, GpxTrack track, double maxLat, double minLat, double maxLon, double minLon, ArrayList pointInfos)
		{
			PointF[] points = new PointF[track.Points.Count];
			bool invisible = false;

			for (int i = 0; i < track.Points.Count; i++)
			{
				GpxTrackPoint tp = track.Points[i];
				if (tp.DLat > maxLat || tp.DLat < minLat || tp.DLon > maxLon || tp.DLon < minLon)
				{
					if (invisible)
					{
						//　invisible-invisible
						points[i] = this.getCanvasLocation(tp.DLat, tp.DLon);
					}
					else
					{
						// invisible-visible
						if (i < track.Points.Count - 1)
						{
							GpxTrackPoint tp2 = track.Points[i+1];
							if (tp2.DLat <= maxLat && tp2.DLat >= minLat && tp2.DLon <= maxLon && tp2.DLon >= minLon)
							{
								points[i] = this.getCanvasLocation(tp.DLat, tp.DLon);
								if (pointInfos != null)
								{
									PointInfo pi = new PointInfo(points[i].X, points[i].Y, track, tp);
									pointInfos.Add(pi);
								}
							}
							else
							{
								points[i] = PointF.Empty;
							}
						}
						else
						{
							points[i] = PointF.Empty;
						}
					}
					invisible = false;
				}
				else
				{
					points[i] = this.getCanvasLocation(tp.DLat, tp.DLon);
					if (pointInfos != null)
					{
						PointInfo pi = new PointInfo(points[i].X, points[i].Y, track, tp);
						pointInfos.Add(pi);
					}
					invisible = true;
				}
			}

			if (track == selectedItem)
			{
				for (int i = 0; i < points.Length - 1; i++)
				{
					if (points[i] != PointF.Empty && points[i+1] != PointF.Empty)
					{
						g.DrawLine(this.selectedPen, points[i], points[i+1]);
					}
				}
			}

			for (int i = 0; i < points.Length - 1; i++)
			{
				if (points[i] != PointF.Empty && points[i+1] != PointF.Empty)
				{
					g.DrawLine(this.currentPen, points[i], points[i+1]);
				}
			}

			for (int i = 0; i < points.Length; i++)
			{
				if (points[i] != PointF.Empty)
				{
					// track.Points[i] lines up with points[i], since both arrays share the same
					// index.
					if (track.Points[i] == this.selectedSubItem)
					{
						// The highlight disc is 8 px across from scale 0.1 up and 4 px below it.
						if (this.scale >= 0.1)
						{
							g.FillPie(this.subSelectedBrush, points[i].X - 4, points[i].Y - 4, 8, 8, 0, 360);
						}
						else
						{
							g.FillPie(this.subSelectedBrush, points[i].X - 2, points[i].Y - 2, 4, 4, 0, 360);
						}
					}
				}
			}

			if (this.scale >= 0.1)
			{
				// From 0.1 up to below 0.2 every second point gets a dot; from 0.2 up every point
				// does.
				int interval = 2;
				if (this.scale >= 0.2)
				{
					interval = 1;
				}
				for (int i = 0; i < points.Length; i += interval)
				{
					if (points[i] != PointF.Empty)
					{
						g.FillPie(this.currentBrush, points[i].X - 2, points[i].Y - 2, 4, 4, 0, 360);
					}
				}
			}
		}
		
		/// <summary>
		/// Selecting 5000 gives scale 100 / 5000 = 0.02.
		/// </summary>
		private void comboBox_scale_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			double newScaleValue = Convert.ToDouble(this.comboBox_scale.Text);
			scale = scalePixels / newScaleValue;
			this.updateMapView();
		}

		/// <summary>
		/// Each held button moves the center by 50e-6 / scale degrees per tick, 0.0005 at scale
		/// 0.1; longitude divides by cos(latitude) so a step covers a similar width at any
		/// latitude.
		/// </summary>
		private void timer_scroll_Tick(object sender, System.EventArgs e)
		{
			if (this.isLeftButtonOn)
			{
				centerLon -= 50.0 / 1000000.0 / this.scale / Math.Cos(this.centerLat * Math.PI / 180.0);
				// Each direction redraws on its own, so two held buttons redraw twice per tick.
				this.updateMapView();
			}
			if (this.isRightButtonOn)
			{
				centerLon += 50.0 / 1000000.0 / this.scale / Math.Cos(this.centerLat * Math.PI / 180.0);
				this.updateMapView();
			}
			if (this.isUpButtonOn)
			{
				centerLat += 50.0 / 1000000.0 / this.scale;
				this.updateMapView();
			}
			if (this.isDownButtonOn)
			{
				centerLat -= 50.0 / 1000000.0 / this.scale;
				this.updateMapView();
			}
		}

		private void button_left_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isLeftButtonOn = true;
		}

		private void button_left_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isLeftButtonOn = false;
		}

		private void button_right_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isRightButtonOn = true;
		}

		private void button_right_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isRightButtonOn = false;
		}

		private void button_up_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isUpButtonOn = true;
		}

		private void button_up_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isUpButtonOn = false;
		}

		private void button_down_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isDownButtonOn = true;
		}

		private void button_down_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.isDownButtonOn = false;
		}

		/// <summary>
		/// Takes the screen position where the context menu opened and removes the form origin, the
		/// caption height and the picture box offset to get canvas coordinates.
		/// </summary>
		private void toCenterToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			int x = this.contextMenuStrip_canvas.Bounds.X;
			int y = this.contextMenuStrip_canvas.Bounds.Y;
			int x1 = this.pictureBox_mainCanvas.Bounds.X;
			int y1 = this.pictureBox_mainCanvas.Bounds.Y;
			int x2 = this.Bounds.X;
			int y2 = this.Bounds.Y;
			
			x = x - (x1 + x2);
			y = y - (y1 + y2 + SystemInformation.CaptionHeight);

			// Longitude is converted before centerLat changes, so both conversions use the
			// latitude the map was drawn at.
			this.centerLon = canvasXToLon(x, this.centerLat, this.centerLon);
			this.centerLat = canvasYToLat(y, this.centerLat); 

			this.updateMapView();
		}
		
		private void addWayPointToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			int x = this.contextMenuStrip_canvas.Bounds.X;
			int y = this.contextMenuStrip_canvas.Bounds.Y;
			int x1 = this.pictureBox_mainCanvas.Bounds.X;
			int y1 = this.pictureBox_mainCanvas.Bounds.Y;
			int x2 = this.Bounds.X;
			int y2 = this.Bounds.Y;
			
			x = x - (x1 + x2);
			y = y - (y1 + y2 + SystemInformation.CaptionHeight);

			double lon = canvasXToLon(x, this.centerLat, this.centerLon);
			double lat = canvasYToLat(y, this.centerLat); 

			// Uses the same screen-to-canvas conversion as toCenterToolStripMenuItem_Click,
			// without moving the map.
			this.gpxEditorForm.AddWayPoint(lat, lon, true);
		}		
#region Zoom+/-		
		/// <summary>
		/// A higher index holds a smaller value, so "+" zooms in; with no item selected (-1) it
		/// jumps to index 0, the widest view.
		/// </summary>
		private void button_scaleUp_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = this.comboBox_scale.SelectedIndex;
			if (selectedIndex < this.comboBox_scale.Items.Count - 1)
			{
				this.comboBox_scale.SelectedIndex = selectedIndex + 1;
			}
		}

		/// <summary>
		/// Does nothing at index 0 or when no item is selected.
		/// </summary>
		private void button_scaleDown_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = this.comboBox_scale.SelectedIndex;
			if (selectedIndex > 0)
			{
				this.comboBox_scale.SelectedIndex = selectedIndex - 1;
			}
		}
#endregion

		private System.Windows.Forms.Button button_scaleUp;
		private System.Windows.Forms.Button button_scaleDown;
		private System.Windows.Forms.CheckBox checkBox_wayPoints;
		private System.Windows.Forms.CheckBox checkBox_routes;
		private System.Windows.Forms.CheckBox checkBox_tracks;
		private System.Windows.Forms.Label label_debug;
		
		private void checkBox_wayPoints_CheckedChanged(object sender, System.EventArgs e)
		{
			this.updateMapView();
		}

		private void checkBox_routes_CheckedChanged(object sender, System.EventArgs e)
		{
			this.updateMapView();
		}

		private void checkBox_tracks_CheckedChanged(object sender, System.EventArgs e)
		{
			this.updateMapView();
		}
		
		private void pictureBox_mainCanvas_SizeChanged(object sender, System.EventArgs e)
		{
			// The new bitmap always matches the picture box, so drawing coordinates and canvas
			// coordinates agree.
			Control pictureBox = sender as Control;
			Bitmap oldCanvas = this.mainCanvas;
			this.mainCanvas = new Bitmap(pictureBox.Width, pictureBox.Height);
			this.pictureBox_mainCanvas.Image = this.mainCanvas;
			// The first call comes from InitializeComponent, before any canvas exists.
			if (oldCanvas != null)
			{
				oldCanvas.Dispose();
			}

			this.updateMapView();
		}
		
		/// <summary>
		/// Stores the center and the position under the cursor at press time, so every later move
		/// is measured against this fixed mapping.
		/// </summary>
		private void pictureBox_mainCanvas_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_mouseDownCenterLat = centerLat;
			_mouseDownCenterLon = centerLon;
			_mouseDownLat = canvasYToLat(e.Y, _mouseDownCenterLat);
			_mouseDownLon = canvasXToLon(e.X, _mouseDownCenterLat, _mouseDownCenterLon);

			this.draggingItem = null;
			this.draggingSubItem = null;

			if (this.hitInfos != null)
			{
				// hitInfos holds waypoints before routes before tracks, so the first entry within
				// hitRange in that order wins.
				foreach (PointInfo pi in this.hitInfos)
				{
					if (pi.X >= e.X - hitRange && pi.X <= e.X + hitRange 
						&& pi.Y >= e.Y - hitRange && pi.Y <= e.Y + hitRange)
					{
						this.draggingItem = pi.Item;
						this.draggingSubItem = pi.SubItem;
						break;
					}
				}
			}
			// Dragging starts whether or not a point was hit.
			this._mouseDragging = true;
		}

		private void pictureBox_mainCanvas_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this._mouseDragging == false)
			{
				return;
			}

			this.updateCenterByMousePosition(e);

			this._mouseDragging = false;
		}

		private void pictureBox_mainCanvas_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this._mouseDragging == false)
			{
				return;
			}

			this.updateCenterByMousePosition(e);
		}

		/// <summary>
		/// Converts with the press-time center, not the live one, so the spot grabbed stays under
		/// the cursor; dragging right raises currentLon and lowers the center by the same amount.
		/// </summary>
		private void updateCenterByMousePosition(MouseEventArgs e)
		{
			double currentLat = canvasYToLat(e.Y, this._mouseDownCenterLat);
			double currentLon = canvasXToLon(e.X, this._mouseDownCenterLat, this._mouseDownCenterLon);

			this.centerLat = this._mouseDownCenterLat - (currentLat - this._mouseDownLat);
			this.centerLon = this._mouseDownCenterLon - (currentLon - this._mouseDownLon);

			this.updateMapView();
		}

		private void pictureBox_mainCanvas_DoubleClick(object sender, System.EventArgs e)
		{
			// キャンセル操作
			this._mouseDragging = false;

			// Control.MousePosition is in screen coordinates, so the form origin, caption height
			// and picture box offset are removed as in the context menu handlers.
			int x = Control.MousePosition.X;
			int y = Control.MousePosition.Y;
			int x1 = this.pictureBox_mainCanvas.Bounds.X;
			int y1 = this.pictureBox_mainCanvas.Bounds.Y;
			int x2 = this.Bounds.X;
			int y2 = this.Bounds.Y;
			
			x = x - (x1 + x2);
			y = y - (y1 + y2 + SystemInformation.CaptionHeight);

			// Longitude first, because it converts with the latitude that the map was drawn at.
			this.centerLon = canvasXToLon(x, this.centerLat, this.centerLon);
			this.centerLat = canvasYToLat(y, this.centerLat); 

			this.updateMapView();
		}

		/// <summary>
		/// Canvas y grows downward, so a northward offset is subtracted; the center point maps to
		/// the middle of the picture box.
		/// </summary>
		private PointF getCanvasLocation(double lat, double lon)
		{
			double dx = GpxUtil.LatLonToDeltaX(this.centerLon, lon, this.centerLat);
			double dy = GpxUtil.LatLonToDeltaY(this.centerLat, lat);
			
			double x = this.pictureBox_mainCanvas.Width / 2 + dx * this.scale;
			double y = this.pictureBox_mainCanvas.Height / 2 - dy * this.scale;

			return new PointF((float)x, (float)y);
		}

		private double canvasYToLat(int y, double cLat)
		{
			// A positive pixelY is below the center, hence the subtraction for latitude.
			int pixelY = y - this.pictureBox_mainCanvas.Height / 2;
			double deltaY = GpxUtil.YToDeltaLat(pixelY / this.scale);
			return cLat - deltaY;
		}

		private double canvasXToLon(int x, double cLat, double cLon)
		{
			int pixelX = x - this.pictureBox_mainCanvas.Width / 2;
			// Longitude width depends on latitude, so callers pass the latitude the map was drawn
			// at.
			double deltaX = GpxUtil.XToDeltaLon(pixelX / this.scale, cLat);
			return cLon + deltaX;
		}
		
		/// <summary>
		/// Disposes the designer container, which holds the timer and the context menu.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureBox_mainCanvas = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip_canvas = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.comboBox_scale = new System.Windows.Forms.ComboBox();
			this.button_left = new System.Windows.Forms.Button();
			this.button_up = new System.Windows.Forms.Button();
			this.button_down = new System.Windows.Forms.Button();
			this.button_right = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.timer_scroll = new System.Windows.Forms.Timer(this.components);
			this.button_scaleUp = new System.Windows.Forms.Button();
			this.button_scaleDown = new System.Windows.Forms.Button();
			this.checkBox_wayPoints = new System.Windows.Forms.CheckBox();
			this.checkBox_routes = new System.Windows.Forms.CheckBox();
			this.checkBox_tracks = new System.Windows.Forms.CheckBox();
			this.label_debug = new System.Windows.Forms.Label();
			this.addWayPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_mainCanvas)).BeginInit();
			this.contextMenuStrip_canvas.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox_mainCanvas
			// 
			this.pictureBox_mainCanvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox_mainCanvas.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pictureBox_mainCanvas.ContextMenuStrip = this.contextMenuStrip_canvas;
			this.pictureBox_mainCanvas.Location = new System.Drawing.Point(0, 32);
			this.pictureBox_mainCanvas.Name = "pictureBox_mainCanvas";
			this.pictureBox_mainCanvas.Size = new System.Drawing.Size(907, 464);
			this.pictureBox_mainCanvas.TabIndex = 0;
			this.pictureBox_mainCanvas.TabStop = false;
			this.pictureBox_mainCanvas.DoubleClick += new System.EventHandler(this.pictureBox_mainCanvas_DoubleClick);
			this.pictureBox_mainCanvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_mainCanvas_MouseMove);
			this.pictureBox_mainCanvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_mainCanvas_MouseDown);
			this.pictureBox_mainCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_mainCanvas_MouseUp);
			this.pictureBox_mainCanvas.SizeChanged += new System.EventHandler(this.pictureBox_mainCanvas_SizeChanged);
			// 
			// contextMenuStrip_canvas
			// 
			this.contextMenuStrip_canvas.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toCenterToolStripMenuItem,
            this.addWayPointToolStripMenuItem});
			this.contextMenuStrip_canvas.Name = "contextMenuStrip_canvas";
			this.contextMenuStrip_canvas.Size = new System.Drawing.Size(142, 48);
			// 
			// toCenterToolStripMenuItem
			// 
			this.toCenterToolStripMenuItem.Name = "toCenterToolStripMenuItem";
			this.toCenterToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
			this.toCenterToolStripMenuItem.Text = "To Center";
			this.toCenterToolStripMenuItem.Click += new System.EventHandler(this.toCenterToolStripMenuItem_Click);
			// 
			// comboBox_scale
			// 
			this.comboBox_scale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_scale.FormattingEnabled = true;
			this.comboBox_scale.Location = new System.Drawing.Point(44, 4);
			this.comboBox_scale.MaxDropDownItems = 20;
			this.comboBox_scale.Name = "comboBox_scale";
			this.comboBox_scale.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboBox_scale.Size = new System.Drawing.Size(80, 20);
			this.comboBox_scale.TabIndex = 1;
			this.comboBox_scale.SelectedIndexChanged += new System.EventHandler(this.comboBox_scale_SelectedIndexChanged);
			// 
			// button_left
			// 
			this.button_left.Location = new System.Drawing.Point(184, 4);
			this.button_left.Name = "button_left";
			this.button_left.Size = new System.Drawing.Size(32, 23);
			this.button_left.TabIndex = 2;
			this.button_left.Text = "←";
			this.button_left.UseVisualStyleBackColor = true;
			this.button_left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_left_MouseDown);
			this.button_left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_left_MouseUp);
			// 
			// button_up
			// 
			this.button_up.Location = new System.Drawing.Point(216, 4);
			this.button_up.Name = "button_up";
			this.button_up.Size = new System.Drawing.Size(32, 23);
			this.button_up.TabIndex = 3;
			this.button_up.Text = "↑";
			this.button_up.UseVisualStyleBackColor = true;
			this.button_up.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_up_MouseDown);
			this.button_up.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_up_MouseUp);
			// 
			// button_down
			// 
			this.button_down.Location = new System.Drawing.Point(248, 4);
			this.button_down.Name = "button_down";
			this.button_down.Size = new System.Drawing.Size(32, 23);
			this.button_down.TabIndex = 4;
			this.button_down.Text = "↓";
			this.button_down.UseVisualStyleBackColor = true;
			this.button_down.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_down_MouseDown);
			this.button_down.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_down_MouseUp);
			// 
			// button_right
			// 
			this.button_right.Location = new System.Drawing.Point(280, 4);
			this.button_right.Name = "button_right";
			this.button_right.Size = new System.Drawing.Size(32, 23);
			this.button_right.TabIndex = 5;
			this.button_right.Text = "→";
			this.button_right.UseVisualStyleBackColor = true;
			this.button_right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_right_MouseDown);
			this.button_right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_right_MouseUp);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 24);
			this.label1.TabIndex = 6;
			this.label1.Text = "Scale";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timer_scroll
			// 
			this.timer_scroll.Tick += new System.EventHandler(this.timer_scroll_Tick);
			// 
			// button_scaleUp
			// 
			this.button_scaleUp.Location = new System.Drawing.Point(128, 4);
			this.button_scaleUp.Name = "button_scaleUp";
			this.button_scaleUp.Size = new System.Drawing.Size(24, 23);
			this.button_scaleUp.TabIndex = 7;
			this.button_scaleUp.Text = "+";
			this.button_scaleUp.UseVisualStyleBackColor = true;
			this.button_scaleUp.Click += new System.EventHandler(this.button_scaleUp_Click);
			// 
			// button_scaleDown
			// 
			this.button_scaleDown.Location = new System.Drawing.Point(152, 4);
			this.button_scaleDown.Name = "button_scaleDown";
			this.button_scaleDown.Size = new System.Drawing.Size(24, 23);
			this.button_scaleDown.TabIndex = 8;
			this.button_scaleDown.Text = "-";
			this.button_scaleDown.UseVisualStyleBackColor = true;
			this.button_scaleDown.Click += new System.EventHandler(this.button_scaleDown_Click);
			// 
			// checkBox_wayPoints
			// 
			this.checkBox_wayPoints.AutoSize = true;
			this.checkBox_wayPoints.Checked = true;
			this.checkBox_wayPoints.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_wayPoints.Location = new System.Drawing.Point(332, 8);
			this.checkBox_wayPoints.Name = "checkBox_wayPoints";
			this.checkBox_wayPoints.Size = new System.Drawing.Size(77, 16);
			this.checkBox_wayPoints.TabIndex = 9;
			this.checkBox_wayPoints.Text = "WayPoints";
			this.checkBox_wayPoints.UseVisualStyleBackColor = true;
			this.checkBox_wayPoints.CheckedChanged += new System.EventHandler(this.checkBox_wayPoints_CheckedChanged);
			// 
			// checkBox_routes
			// 
			this.checkBox_routes.AutoSize = true;
			this.checkBox_routes.Checked = true;
			this.checkBox_routes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_routes.Location = new System.Drawing.Point(420, 8);
			this.checkBox_routes.Name = "checkBox_routes";
			this.checkBox_routes.Size = new System.Drawing.Size(60, 16);
			this.checkBox_routes.TabIndex = 10;
			this.checkBox_routes.Text = "Routes";
			this.checkBox_routes.UseVisualStyleBackColor = true;
			this.checkBox_routes.CheckedChanged += new System.EventHandler(this.checkBox_routes_CheckedChanged);
			// 
			// checkBox_tracks
			// 
			this.checkBox_tracks.AutoSize = true;
			this.checkBox_tracks.Checked = true;
			this.checkBox_tracks.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_tracks.Location = new System.Drawing.Point(492, 8);
			this.checkBox_tracks.Name = "checkBox_tracks";
			this.checkBox_tracks.Size = new System.Drawing.Size(59, 16);
			this.checkBox_tracks.TabIndex = 11;
			this.checkBox_tracks.Text = "Tracks";
			this.checkBox_tracks.UseVisualStyleBackColor = true;
			this.checkBox_tracks.CheckedChanged += new System.EventHandler(this.checkBox_tracks_CheckedChanged);
			// 
			// label_debug
			// 
			this.label_debug.AutoSize = true;
			this.label_debug.Location = new System.Drawing.Point(568, 8);
			this.label_debug.Name = "label_debug";
			this.label_debug.Size = new System.Drawing.Size(0, 12);
			this.label_debug.TabIndex = 12;
			// 
			// addWayPointToolStripMenuItem
			// 
			this.addWayPointToolStripMenuItem.Name = "addWayPointToolStripMenuItem";
			this.addWayPointToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.addWayPointToolStripMenuItem.Text = "Add WayPoint";
			this.addWayPointToolStripMenuItem.Click += new System.EventHandler(this.addWayPointToolStripMenuItem_Click);
			// 
			// MapViewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(908, 497);
			this.ControlBox = false;
			this.Controls.Add(this.label_debug);
			this.Controls.Add(this.checkBox_tracks);
			this.Controls.Add(this.checkBox_routes);
			this.Controls.Add(this.checkBox_wayPoints);
			this.Controls.Add(this.button_scaleDown);
			this.Controls.Add(this.button_scaleUp);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_right);
			this.Controls.Add(this.pictureBox_mainCanvas);
			this.Controls.Add(this.button_down);
			this.Controls.Add(this.button_up);
			this.Controls.Add(this.button_left);
			this.Controls.Add(this.comboBox_scale);
			this.Location = new System.Drawing.Point(160, 160);
			this.Name = "MapViewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MapViewForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_mainCanvas)).EndInit();
			this.contextMenuStrip_canvas.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
