/*
 * Models one GPX track: its name, a flat list of points and optional extensions. Read parses the
 * points and then stores on each one its offset from the first point, its step, heading, turn,
 * time gap, speed and side acceleration relative to the previous point. Length, IsPointsOk and
 * RemovePoint rely on those stored figures, so they give meaningful results only after Read has
 * filled them. Write emits every point under a single trkseg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace GpxEditor
{
    /// <summary>
    /// GPX Track
    /// </summary>
    public class GpxTrack : GpxItem
    {
        /// <summary>
        /// Track Name
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Point list
        /// </summary>
        public List<GpxTrackPoint> Points;
        /// <summary>
        /// Extensions
        /// </summary>
        public GpxExtensions Extensions;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GpxTrack()
        {
            Points = new List<GpxTrackPoint>();
        }
        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="target">copy target</param>
        public void CopyTo(GpxTrack target)
        {
            // Points are cleared and deep-copied into new objects. Extensions are copied only when
            // this track has them.
            target.Name = (string)Name.Clone();
            target.Points.Clear();
            GpxTrackPoint p;
            foreach (GpxTrackPoint org in Points)
            {
                p = new GpxTrackPoint();
                org.CopyTo(p);
                target.Points.Add(p);
            }
            if (Extensions != null)
            {
                target.Extensions = new GpxExtensions();
                Extensions.CopyTo(target.Extensions);
            }
        }
        /// <summary>
        /// List表示用文字列編集
        /// </summary>
        /// <returns>List表示用文字列</returns>
        public override string ListItem()
        {
            // Gives the first point's date and time, the last point's time, the point count padded
            // to three digits and the name. For example, 7 points give "007" before the name. With
            // no points, only the count and the name appear.
            string ans = "";
            if (Points.Count > 0)
            {
                DateTime t0 = GpxUtil.StrToDateTime(Points[0].Time);
                DateTime t1 = GpxUtil.StrToDateTime(Points[Points.Count - 1].Time);
                ans = " [" + t0.ToString("yyyy/MM/dd HH:mm:ss") + " -> " + t1.ToString("HH:mm:ss") + "] ";
            }
            ans += string.Format("{0:D3} ", Points.Count);
            ans += Name;
            return ans;
        }
        /// <summary>
        /// Read
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        public void Read(XmlTextReader reader)
        {
            // 名前：
            string ename = "";
            // Reads on from just after the trk start tag and returns at its end tag, leaving the
            // reader positioned after trk for the caller. An empty <trk/> has no end tag to stop at.
            if (reader.IsEmptyElement) return;
            // Elements are matched by name at any depth, so trkpt elements inside several trkseg
            // blocks all land in the one Points list.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name.Equals("extensions"))
                        {
                            Extensions = new GpxExtensions(reader);
                        }
                        else if (reader.Name.Equals("trkpt"))
                        {
                            GpxTrackPoint p = new GpxTrackPoint();
                            p.Read(reader);
                            Points.Add(p);
                        }
                        // ename records the last element started here. After a point or an
                        // extensions block has been read, the reader sits on that element's end
                        // tag, so ename takes that name instead.
                        ename = reader.Name;
                        break;
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:
                        if (ename.Equals("name"))
                        {
                            Name = reader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.Name.Equals("trk"))
                        {
                            // Motion figures need a predecessor, so a track with fewer than two
                            // points skips them. Read creates the first point fresh, so its X, Y,
                            // Direction and Speed stay at 0 and it serves as the origin.
                            if (Points.Count > 1)
                            {
                                GpxTrackPoint pA = Points[0], pB;
                                double lat0 = pA.DLat, lon0 = pA.DLon;
                                pA.TimeSec = GpxUtil.StrToDateTime(pA.Time).Ticks / 1.0e7;
                                for (int j = 1; j < Points.Count; j++)
                                {
                                    pB = Points[j];
                                    // X and Y are metres east and north of the first point, with X
                                    // scaled by the mean latitude of the two points.
                                    pB.X = GpxUtil.LatLonToDeltaX(lat0, lon0, pB.DLat, pB.DLon);
                                    pB.Y = GpxUtil.LatLonToDeltaY(lat0, pB.DLat);
                                    // Steps are measured from the previous point. For example, 30
                                    // m east and 40 m north give Length 50 and Direction atan2(40,
                                    // 30), about 0.93 rad.
                                    pB.DeltaX = pB.X - pA.X;
                                    pB.DeltaY = pB.Y - pA.Y;
                                    pB.Length = Math.Sqrt(pB.DeltaX * pB.DeltaX + pB.DeltaY * pB.DeltaY);
                                    pB.Direction = Math.Atan2(pB.DeltaY, pB.DeltaX);
                                    pB.DeltaDir = pB.Direction - pA.Direction;
                                    // DeltaDir is folded into the range from -π up to, but not
                                    // including, π. For example, a heading change from 3.0 to -3.0
                                    // rad gives -6.0, which becomes about 0.28.
                                    if (pB.DeltaDir >= Math.PI)
                                    {
                                        pB.DeltaDir -= (Math.PI * 2);
                                    }
                                    if (pB.DeltaDir < -Math.PI)
                                    {
                                        pB.DeltaDir += (Math.PI * 2);
                                    }
                                    // Ticks count 100-nanosecond units, so dividing by 1.0e7 gives
                                    // seconds from DateTime's zero point.
                                    pB.TimeSec = GpxUtil.StrToDateTime(pB.Time).Ticks / 1.0e7;
                                    pB.DeltaTimeSec = pB.TimeSec - pA.TimeSec;
                                    if (pB.DeltaTimeSec > 0)
                                    {
                                        // Speed is in metres per second; for example, 50 m in 10 s
                                        // gives 5. Acceleration is the change in speed from the
                                        // previous point and is not divided by the time step.
                                        pB.Speed = pB.Length / pB.DeltaTimeSec;
                                        pB.Acceleration = pB.Speed - pA.Speed;
                                        // rot is the turn rate in rad/s, and rot squared times the
                                        // radius gives the side acceleration. For example, Length
                                        // 10, DeltaDir 0.5 and 2 s give rot 0.25, r 20 and SideAcc
                                        // 1.25.
                                        double rot = Math.Abs(pB.DeltaDir) / pB.DeltaTimeSec;
                                        // This reduces to Length / DeltaDir, the turn radius; its
                                        // sign follows DeltaDir, and a zero DeltaDir gives
                                        // infinity, so going straight has no side acceleration.
                                        double r = pB.Length * Math.PI * 2 / pB.DeltaDir / Math.PI / 2;
                                        pB.SideAcc = (pB.DeltaDir != 0) ? rot * rot * r : 0;
                                    }
                                    else
                                    {
                                        pB.Speed = 0;
                                        pB.Acceleration = 0;
                                        pB.SideAcc = 0;
                                    }
                                    // pA advances so that each point is measured against its
                                    // immediate predecessor, whose Speed and Direction were just
                                    // set.
                                    pA = pB;
                                }
                            }
                            return;
                        }
                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }
        /// <summary>
        /// Write
        /// </summary>
        /// <param name="sw">Output</param>
        public void Write(StreamWriter sw)
        {
            // Name and point text are XML-escaped, so a name with < or & reads back unchanged.
            sw.Write("\n");
            sw.Write("  <trk>\n");
            sw.Write("    <name>" + SecurityElement.Escape(Name) + "</name>\n");
            if (Extensions != null)
            {
                Extensions.Write(sw, "    ");
            }
            sw.Write("    <trkseg>\n");
            foreach (GpxTrackPoint point in Points)
            {
                point.Write(sw);
            }
            sw.Write("    </trkseg>\n");
            sw.Write("  </trk>\n");
        }
        /// <summary>
        /// Update LatLonLimit
        /// </summary>
        /// <param name="latLonLimit">update target</param>
        /// <returns>updated latLonLimit</returns>
        public LatLonLimit UpdateLatLonLimit(LatLonLimit latLonLimit)
        {
            // The same LatLonLimit instance is widened and returned, so one instance can be passed
            // through several tracks to get their common bounds. Each point's Lat and Lon must
            // parse as numbers.
            foreach (GpxTrackPoint point in Points)
            {
                latLonLimit.Update(point.DLat, point.DLon);
            }
            return latLonLimit;
        }
        /// <summary>
        /// 長さ計算(m)
        /// </summary>
        /// <returns>長さ(m)</returns>
        public double Length()
        {
            double len = 0;
            // The loop starts at 1 because each Length is the step from the predecessor, and the
            // first point has none.
            for (int i = 1; i < Points.Count; i++)
            {
                len += Points[i].Length;
            }
            return len;
        }
        /// <summary>
        /// 時間計算(min)
        /// </summary>
        /// <returns>時間(min)</returns>
        public double TimeMinutes()
        {
            if (Points.Count > 0)
            {
                GpxTrackPoint ptFirst = Points[0];
                GpxTrackPoint ptLast = Points[Points.Count - 1];
                // Only the first and last timestamps are used, so the points in between do not
                // change the result. A last time earlier than the first gives a negative value.
                DateTime t0 = GpxUtil.StrToDateTime(ptFirst.Time);
                // Ticks divided by 60 and by 1.0e7 give minutes. For example 90 s gives 1.5.
                double minutes = (GpxUtil.StrToDateTime(ptLast.Time).Ticks - t0.Ticks) / 60.0 / 1.0e7;
                return minutes;
            }
            return 0;
        }
        /// <summary>
        /// LogsOutputのチェック
        /// </summary>
        /// <returns>チェック結果</returns>
        public bool IsPointsOk()
        {
            for (int i = 1; i < Points.Count; i++)
            {
                if (!Points[i].IsSequential())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Point削除時のDelta再計算
        /// </summary>
        /// <param name="idx">削除インデックス</param>
        public void RemovePoint(int idx)
        {
            // RemoveAt throws for an index outside the list. Only the point that moves into idx is
            // recomputed, against its new predecessor. The other points keep X and Y as offsets
            // from the original first point.
            Points.RemoveAt(idx);
            // Removing the only point leaves the list empty, with no new first point to clear.
            if (idx == 0 && Points.Count > 0)
            {
                // The new first point has no predecessor, so its step and rate figures are reset
                // to 0, while its X, Y and TimeSec stay as they were.
                GpxTrackPoint pt = Points[idx];
                pt.DeltaX = 0;
                pt.DeltaY = 0;
                pt.Length = 0;
                pt.Direction = 0;
                pt.DeltaDir = 0;
                pt.DeltaTimeSec = 0;
                pt.Speed = 0;
                pt.Acceleration = 0;
                pt.SideAcc = 0;
                return;
            }
            // When the last point was removed, idx now equals Count and there is no following
            // point to recompute.
            if (idx < Points.Count)
            {
                GpxTrackPoint pt = Points[idx];
                GpxTrackPoint pre = Points[idx - 1];
                pt.DeltaX = pt.X - pre.X;   // 経度方向の距離(m)
                pt.DeltaY = pt.Y - pre.Y;   // 緯度方向の距離(m)
                pt.Length = Math.Sqrt(pt.DeltaX * pt.DeltaX + pt.DeltaY * pt.DeltaY);   // 距離
                pt.Direction = Math.Atan2(pt.DeltaY, pt.DeltaX);
                pt.DeltaDir = pt.Direction - pre.Direction;
                if (pt.DeltaDir >= Math.PI)
                {
                    pt.DeltaDir -= (Math.PI * 2);
                }
                if (pt.DeltaDir < -Math.PI)
                {
                    pt.DeltaDir += (Math.PI * 2);
                }
                pt.DeltaTimeSec = pt.TimeSec - pre.TimeSec;
                // As in Read, equal or backward timestamps give zero speed instead of dividing by
                // a zero or negative span.
                if (pt.DeltaTimeSec > 0)
                {
                    pt.Speed = pt.Length / pt.DeltaTimeSec;
                    pt.Acceleration = pt.Speed - pre.Speed;
                    double rot = Math.Abs(pt.DeltaDir) / pt.DeltaTimeSec;
                    // Here the radius uses the absolute turn, so SideAcc is zero or positive,
                    // whereas in Read it takes the sign of DeltaDir.
                    double r = pt.Length * Math.PI * 2 / Math.Abs(pt.DeltaDir) / Math.PI / 2;
                    pt.SideAcc = (pt.DeltaDir != 0) ? rot * rot * r : 0;
                }
                else
                {
                    pt.Speed = 0;
                    pt.Acceleration = 0;
                    pt.SideAcc = 0;
                }
            }
        }
    }
}
