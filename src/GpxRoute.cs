/*
 * Represents one GPX route: a name, an ordered list of route points and an optional extensions
 * block. Read consumes the reader from the rte start tag to its end tag and creates a route point
 * for each rtept. Write emits the same structure, and Length sums the distances between
 * consecutive points.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;
using System.Collections.Generic;

namespace GpxEditor
{
    public class GpxRoute : GpxItem
    {
        // 必須項目
        public string Name = "";

        // 任意項目
        public GpxExtensions Extensions = null;

        public List<GpxRoutePoint> Points;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GpxRoute()
        {
            Points = new List<GpxRoutePoint>();
        }

        /// <summary>
        /// ルートデータコピー
        /// </summary>
        public void CopyTo(GpxRoute target)
        {

            // Deep copy: the target's points are cleared and replaced by fresh copies, so later
            // edits to either route don't reach the other. When this route has no extensions, the
            // target's Extensions is left as it was.
            target.Name = (String)Name.Clone();
            target.Points.Clear();

            GpxRoutePoint p;

            foreach (GpxRoutePoint src in Points)
            {
                p = new GpxRoutePoint();
                src.CopyTo(p);
                target.Points.Add(p);
            }

            if (Extensions != null)
            {
                target.Extensions = new GpxExtensions();
                Extensions.CopyTo(target.Extensions);
            }
        }

        public override string ListItem()
        {
            string st = Name;

            // For example, a route named "Home" with 3 points lists as "Home 3 Points".
            st = st + " " + Points.Count.ToString() + " Points";

            return st;
        }

        /// <summary>
        /// Gpxルート読込
        /// </summary>
        public void Read(XmlTextReader reader)
        {
            string element = "";
            // An empty <rte/> has no end tag to stop at.
            if (reader.IsEmptyElement) return;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        // extensionsタグ
                        if (reader.Name.Equals("extensions"))
                        {
                            // A later extensions element replaces one read earlier.
                            Extensions = new GpxExtensions(reader);
                        }
                        else if (reader.Name.Equals("rtept"))
                        {
                            GpxRoutePoint p = new GpxRoutePoint();
                            p.Read(reader);
                            Points.Add(p);
                        }

                        // After a point's Read returns, the reader sits on that point's end tag or
                        // last attribute. So element becomes a name other than "name", and the
                        // point's own name text can't become the route name.
                        element = reader.Name;

                        break;
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:

                        if (element.Equals("name"))
                        {
                            Name = reader.Value;
                        }

                        break;

                    case XmlNodeType.EndElement:

                        if (reader.Name.Equals("rte")) return;

                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }

        /// <summary>
        /// Gpxルート出力
        /// </summary>
        public void Write(StreamWriter sw)
        {
            sw.Write("\n");
            sw.Write("  <rte>\n");
            sw.Write("    <name>" + SecurityElement.Escape(Name) + "</name>\n");

            if (Extensions != null) Extensions.Write(sw, "    ");

            foreach (GpxRoutePoint p in Points) p.Write(sw);

            sw.Write("  </rte>\n");
        }

        public LatLonLimit UpdateLatLonLimit(LatLonLimit latLonLimit)
        {
            // Every point widens the shared limits, and an empty route leaves them unchanged. The
            // method returns the same object it was given.
            foreach (GpxRoutePoint p in Points)
            {
                latLonLimit.Update(p.DLat, p.DLon);
            }

            return latLonLimit;
        }

        /// <summary>
        /// 長さ
        /// </summary>
        public double Length()
        {
            double length = 0;

            // Sums n-1 segments for n points, so a route with 0 or 1 points has length 0. For
            // example, 3 points add the distance from point 0 to 1 and from 1 to 2.
            for (int i = 0; i < Points.Count - 1; ++i)
            {
                GpxRoutePoint p1 = Points[i];
                GpxRoutePoint p2 = Points[i + 1];
                length += GpxUtil.LatLonToLength(p1.DLat, p1.DLon, p2.DLat, p2.DLon);
            }

            return length;
        }
    }
}
