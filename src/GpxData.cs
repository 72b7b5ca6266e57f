/*
 * Holds a whole GPX document in memory as metadata plus lists of waypoints, routes and tracks, and
 * reads and writes it as XML. Read hands each matching element to that item's own Read method,
 * then sorts the three lists and clears the undo history. The Add, Remove and Update methods
 * change a list, re-sort it where an item may have moved, and record the change with its index in
 * a history object that Undo and Redo replay. Write emits the lists in their stored order and also
 * clears the history.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;
using System.Collections.Generic;

namespace GpxEditor
{
    public class GpxData
    {
        public GpxMetadata Metadata;
        public List<GpxWayPoint> WayPoints;
        public List<GpxRoute> Routes;
        public List<GpxTrack> Tracks;

        /// <summary>
        /// Root gpx attributes. Read overwrites each one it finds on the gpx element and keeps
        /// these defaults for any that are absent. Write emits all five, escaped.
        /// </summary>
        public string Xmlns = "http://www.topografix.com/GPX/1/1";
        public string Creator = "MapSource 6.13.7";
        public string version = "1.1";
        public string xmlns_xsi = "http://www.w3.org/2001/XMLSchema-instance";
        public string xsi_schemaLocation = "http://www.garmin.com/xmlschemas/GpxExtensions/v3 http://www.garmin.com/xmlschemas/GpxExtensions/v3/GpxExtensionsv3.xsd http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd";

        /// <summary>
        /// Undo/redo log built around this instance. Read and Write both reset it, so edits made
        /// before a load or save can't be undone after it.
        /// </summary>
        GpxHistory history;

        public bool UndoAble { get { return history.UndoAble; } }
        public bool RedoAble { get { return history.RedoAble; } }


        /// <summary>
        /// Sums every track's Length and divides the total by 1000. Two tracks of 1200 and 800 give
        /// 2.0, and an empty Tracks list gives 0.
        /// </summary>
        public double TrackLength { get {

            double len = 0;

            foreach (GpxTrack track in Tracks)
            {
                len += track.Length();
            }

            return len / 1000;
        } }


        /// <summary>
        /// コンストラクタ
        /// 新規データの場合に必要項目のみ記載
        /// </summary>
        public GpxData()
        {
            // The lists start empty rather than null, so Write, the sorts and TrackLength work on
            // a new document that was never read.
            Metadata = new GpxMetadata();
            WayPoints = new List<GpxWayPoint>();
            Routes = new List<GpxRoute>();
            Tracks = new List<GpxTrack>();
            // History is created last and handed this instance.
            history = new GpxHistory(this);
        }

        /// <summary>
        /// Gpxデータ読み込み
        /// </summary>
        public void Read(XmlTextReader reader)
        {
            // Reads to the end of input. Each child reader takes the reader past its own end tag,
            // so this loop sees only top-level elements.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        // gpxタグ
                        if (reader.Name.Equals("gpx"))
                        {

                            // Attribute names are matched exactly as written, prefix included. An
                            // attribute spelled with any other prefix keeps its default.
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    // xmlns
                                    if (reader.Name.Equals("xmlns"))
                                    {
                                        Xmlns = reader.Value;

                                        // version
                                    }
                                    else if (reader.Name.Equals("version"))
                                    {
                                        version = reader.Value;

                                        // creator
                                    }
                                    else if (reader.Name.Equals("creator"))
                                    {
                                        Creator = reader.Value;

                                        // xmlns:xsi
                                    }
                                    else if (reader.Name.Equals("xmlns:xsi"))
                                    {
                                        xmlns_xsi = reader.Value;

                                        // xsi:schemaLocation
                                    }
                                    else if (reader.Name.Equals("xsi:schemaLocation"))
                                    {
                                        xsi_schemaLocation = reader.Value;
                                    }
                                }
                                while (reader.MoveToNextAttribute());
                            }

                            // metadataタグ
                        }
                        else if (reader.Name.Equals("metadata"))
                        {
                            // Matching is on the element name alone, not on its depth in the
                            // document.
                            Metadata.Read(reader);

                            // wptタグ
                        }
                        else if (reader.Name.Equals("wpt"))
                        {
                            // Each wpt becomes a new object appended in file order. That order is
                            // replaced by the name sort after the loop.
                            GpxWayPoint p = new GpxWayPoint();
                            p.Read(reader);
                            WayPoints.Add(p);

                            // rteタグ
                        }
                        else if (reader.Name.Equals("rte"))
                        {
                            GpxRoute r = new GpxRoute();
                            r.Read(reader);
                            Routes.Add(r);

                            // trkタグ
                        }
                        else if (reader.Name.Equals("trk"))
                        {
                            GpxTrack t = new GpxTrack();
                            t.Read(reader);
                            Tracks.Add(t);

                        }
                        else
                        {
                            // Other elements are stepped through attribute by attribute and
                            // otherwise ignored. Their children are met on later passes of the
                            // loop.
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                }
                                while (reader.MoveToNextAttribute());
                            }
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // The closing gpx tag does not end the loop: reading goes on to the end
                        // of input, so the SortTrack and history reset below always run.
                        break;
                    case XmlNodeType.Attribute:
                        break;
                    case XmlNodeType.Text:
                        break;
                }
            }

            // Passing null sorts the lists and asks for no index back.
            SortWayPoint(null);
            SortRoute(null);
            SortTrack(null);
            history.Reset();
        }

        /// <summary>
        /// Gpxデータ出力
        /// </summary>
        public void Write(StreamWriter sw)
        {
            // The document is built by plain string concatenation, with each field value
            // XML-escaped so that Read gives it back as stored.
            sw.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\" ?>\n");
            sw.Write("<gpx xmlns=\"" + SecurityElement.Escape(Xmlns) +
                                    "\" creator=\"" + SecurityElement.Escape(Creator) +
                                    "\" version=\"" + SecurityElement.Escape(version) +
                                    "\" xmlns:xsi=\"" + SecurityElement.Escape(xmlns_xsi) +
                                    "\" xsi:schemaLocation=\"" + SecurityElement.Escape(xsi_schemaLocation) +
                                    "\">\n");

            Metadata.Write(sw);

            foreach (GpxWayPoint p in WayPoints) p.Write(sw);

            foreach (GpxRoute r in Routes) r.Write(sw);

            foreach (GpxTrack t in Tracks) t.Write(sw);

            sw.Write("\n");
            sw.Write("</gpx>\n");

            // Saving clears the history, so Undo can't step back past a save.
            history.Reset();
        }

        /// <summary>
        /// 1つ前に戻る
        /// </summary>
        public void Undo()
        {
            history.Undo();
        }

        /// <summary>
        /// Undoした操作をやり直す
        /// </summary>
        public void Redo()
        {
            history.Redo();
        }

        /// <summary>
        /// ウエイポイント追加
        /// </summary>
        public int AddWayPoint(GpxWayPoint p)
        {
            // The item is appended first and then sorted, so the returned index is its place after
            // the name sort, not Count-1. For example, adding "B" to ["A","C"] returns 1.
            WayPoints.Add(p);

            int idx = SortWayPoint(p);

            // The history entry keeps the object and the sorted index at which it now sits.
            GpxHistoryAddWayPoint h = new GpxHistoryAddWayPoint(p, idx);
            history.AddHistory(h);

            return idx;
        }

        /// <summary>
        /// ウエイポイント削除
        /// </summary>
        public void RemoveWayPoint(int idx)
        {
            // An index out of range throws from the List indexer before anything changes. Removing
            // an item leaves the rest sorted, so no re-sort is done, and the recorded index is the
            // one the item left.
            GpxWayPoint p = WayPoints[idx];

            WayPoints.RemoveAt(idx);

            GpxHistoryRemoveWayPoint h = new GpxHistoryRemoveWayPoint(p, idx);
            history.AddHistory(h);
        }

        /// <summary>
        /// ウエイポイント情報更新
        /// </summary>
        public int UpdateWayPoint(int idx, GpxWayPoint p)
        {
            // The old object and its index are kept with the new one and its sorted index, so the
            // history entry holds both positions. For example, replacing "A" with "D" in
            // ["A","B","C"] gives [D,B,C], which sorts to [B,C,D] and returns 2.
            GpxWayPoint q = WayPoints[idx];

            WayPoints[idx] = p;

            int newidx = SortWayPoint(p);

            GpxHistoryUpdateWayPoint h = new GpxHistoryUpdateWayPoint(q, idx, p, newidx);
            history.AddHistory(h);

            return newidx;
        }

        /// <summary>
        /// ルート追加
        /// </summary>
        public int AddRoute(GpxRoute r)
        {
            // Same add-then-sort pattern as AddWayPoint, with routes ordered by name.
            Routes.Add(r);

            int idx = SortRoute(r);

            GpxHistoryAddRoute h = new GpxHistoryAddRoute(r, idx);
            history.AddHistory(h);

            return idx;
        }

        /// <summary>
        /// ルート削除
        /// </summary>
        public void RemoveRoute(int idx)
        {
            GpxRoute r = Routes[idx];

            Routes.RemoveAt(idx);

            GpxHistoryRemoveRoute h = new GpxHistoryRemoveRoute(r, idx);
            history.AddHistory(h);
        }

        /// <summary>
        /// ルート情報更新
        /// </summary>
        public int UpdateRoute(int idx, GpxRoute r)
        {
            // Same replace-then-sort pattern as UpdateWayPoint.
            GpxRoute bak = Routes[idx];

            Routes[idx] = r;

            int newidx = SortRoute(r);

            GpxHistoryUpdateRoute h = new GpxHistoryUpdateRoute(bak, idx, r, newidx);
            history.AddHistory(h);

            return newidx;
        }

        /// <summary>
        /// トラック追加
        /// </summary>
        public int AddTrack(GpxTrack t)
        {
            // Tracks are ordered by the time of their first point, so the returned index depends
            // on the times rather than on any name.
            Tracks.Add(t);

            int idx = SortTrack(t);

            GpxHistoryAddTrack h = new GpxHistoryAddTrack(t, idx);
            history.AddHistory(h);

            return idx;
        }

        /// <summary>
        /// トラック削除
        /// </summary>
        public void RemoveTrack(int idx)
        {
            GpxTrack t = Tracks[idx];

            Tracks.RemoveAt(idx);

            GpxHistoryRemoveTrack h = new GpxHistoryRemoveTrack(t, idx);
            history.AddHistory(h);
        }

        /// <summary>
        /// トラック情報更新
        /// </summary>
        public int UpdateTrack(int idx, GpxTrack t)
        {
            GpxTrack bak = Tracks[idx];

            Tracks[idx] = t;

            int newidx = SortTrack(t);

            GpxHistoryUpdateTrack h = new GpxHistoryUpdateTrack(bak, idx, t, newidx);
            history.AddHistory(h);

            return newidx;
        }

        /// <summary>
        /// ウエイポイント並び替え
        /// </summary>
        public int SortWayPoint(GpxWayPoint selection)
        {
            // Sorts in place. List.Sort is not stable, so two waypoints with equal names may swap
            // places.
            WayPoints.Sort(compareWayPoint);

            if (selection == null) return -1;

            for (int i = 0; i < WayPoints.Count; ++i)
            {
                // The search matches by reference, so it finds the given object itself. It returns
                // -1 if that object is not in the list.
                if (WayPoints[i] == selection) return i;
            }

            return -1;
        }

        static int compareWayPoint(GpxWayPoint p1, GpxWayPoint p2)
        {
            // String.CompareTo compares using the current culture.
            return p1.Name.CompareTo(p2.Name);
        }

        public int SortRoute(GpxRoute selection)
        {
            Routes.Sort(compareRoute);

            if (selection == null) return -1;

            for (int i = 0; i < Routes.Count; ++i)
            {
                if (Routes[i] == selection) return i;
            }

            return -1;
        }

        static int compareRoute(GpxRoute r1, GpxRoute r2)
        {
            return r1.Name.CompareTo(r2.Name);
        }

        public int SortTrack(GpxTrack selection)
        {
            Tracks.Sort(compareTrack);

            if (selection == null) return -1;

            for (int i = 0; i < Tracks.Count; ++i)
            {
                if (Tracks[i] == selection) return i;
            }

            return -1;
        }

        /// <summary>
        /// Orders tracks by the time of their first point. A track with no points, which Delete
        /// Point can leave, sorts as if that time were empty.
        /// </summary>
        private static int compareTrack(GpxTrack t1, GpxTrack t2)
        {
            string time1 = t1.Points.Count > 0 ? t1.Points[0].Time : "";
            string time2 = t2.Points.Count > 0 ? t2.Points[0].Time : "";
            // Times are compared as text. For times in a single fixed format such as TimeString's,
            // that text order follows the clock.
            return time1.CompareTo(time2);
        }


        /// <summary>
        /// Recomputes the document bounds from every waypoint, route point and track point,
        /// gathered into one LatLonLimit, and stores them in Metadata.
        /// </summary>
        public void UpdateLatLonLimit()
        {
            // Returns with the bounds unchanged unless the history has a step to undo.
            if (!UndoAble) return;

            LatLonLimit l = new LatLonLimit();

            foreach (GpxWayPoint p in WayPoints)
            {
                p.UpdateLatLonLimit(l);
            }

            foreach (GpxRoute r in Routes)
            {
                r.UpdateLatLonLimit(l);
            }

            foreach (GpxTrack t in Tracks)
            {
                t.UpdateLatLonLimit(l);
            }

            // Bounds are stored as text with seven decimals and a dot, so 12.25 becomes
            // "12.2500000".
            Metadata.MaxLat = String.Format(CultureInfo.InvariantCulture, "{0:F7}", l.MaxLat);
            Metadata.MinLat = String.Format(CultureInfo.InvariantCulture, "{0:F7}", l.MinLat);
            Metadata.MaxLon = String.Format(CultureInfo.InvariantCulture, "{0:F7}", l.MaxLon);
            Metadata.MinLon = String.Format(CultureInfo.InvariantCulture, "{0:F7}", l.MinLon);
        }

        public static string TimeString(DateTime dt)
        {
            // The Z is a literal, and the time is formatted as given with no conversion.
            // GpxMetadata passes DateTime.UtcNow.
            return dt.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }
    }
}
