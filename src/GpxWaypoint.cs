/*
 * Represents one GPX waypoint, with its coordinates and descriptive fields kept as text. Read
 * takes lat and lon from the wpt attributes and the other fields from the text of its children.
 * Write emits the wpt element, WriteCSV emits one comma-separated line, and ListItem gives a
 * one-line summary. DLat and DLon convert coordinates for bounds updates, and CopyTo makes an
 * independent copy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;
using System.Collections.Generic;

namespace GpxEditor
{
    public class GpxWayPoint : GpxItem
    {
        // 必須項目
        public string Lat = "";
        /// <summary>
        /// Coordinates are kept as the text read, so a load followed by a save keeps the file's
        /// digits unless DLat or DLon is set.
        /// </summary>
        public string Lon = "";

        // 任意項目
        public string Ele = "";
        public string Name = "";
        public string Cmt = "";
        public string Desc = "";
        public string Sym = "";

        public GpxExtensions Extensions = null;

        /// <summary>
        /// Both read and write a dot as the decimal point, whatever the locale. The getter throws
        /// if Lat is empty or not numeric. The setter writes seven decimals, so 35.5 becomes
        /// "35.5000000".
        /// </summary>
        public double DLat
        {
            get
            {
                return Convert.ToDouble(Lat, CultureInfo.InvariantCulture);
            }
            set
            {
                Lat = String.Format(CultureInfo.InvariantCulture, "{0:F7}", value);
            }
        }

        public double DLon
        {
            get
            {
                // Same conversion as DLat, applied to the longitude text.
                return Convert.ToDouble(Lon, CultureInfo.InvariantCulture);
            }
            set
            {
                Lon = String.Format(CultureInfo.InvariantCulture, "{0:F7}", value);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GpxWayPoint()
        {
            // New waypoints get a symbol name by default, while a route point's Sym starts empty.
            // Read replaces it when the file has a sym element.
            Sym = "Waypoint";
        }

        /// <summary>
        /// All strings are copied. The extensions block is copied only when this waypoint has one,
        /// and otherwise the target keeps its own.
        /// </summary>
        public void CopyTo(GpxWayPoint target)
        {
            target.Lat = (String)Lat.Clone();
            target.Lon = (String)Lon.Clone();
            target.Ele = (String)Ele.Clone();
            target.Name = (String)Name.Clone();
            target.Cmt = (String)Cmt.Clone();
            target.Desc = (String)Desc.Clone();
            target.Sym = (String)Sym.Clone();

            if (Extensions != null)
            {
                target.Extensions = new GpxExtensions();
                Extensions.CopyTo(target.Extensions);
            }
        }

        public override string ListItem()
        {
            string st = Name;

            // For example, Name "A", Desc "camp", Lat "10.5" and Lon "20.25" give "A[camp] Lat/Lon
            // = 10.5/20.25". An empty Desc still shows "[]".
            st += "[" + Desc + "]";

            st = st + " Lat/Lon = " + Lat + "/" + Lon;

            return st;
        }

        /// <summary>
        /// Gpxウエイポイント読込
        /// </summary>
        public void Read(XmlTextReader reader)
        {
            // Read before the attribute walk, since IsEmptyElement reports false once the reader
            // moves onto an attribute.
            bool isEmptyElement = reader.IsEmptyElement;
            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    if (reader.Name.Equals("lat"))
                    {
                        Lat = reader.Value;
                    }
                    else if (reader.Name.Equals("lon"))
                    {
                        Lon = reader.Value;
                    }
                }
                while (reader.MoveToNextAttribute());
            }
            // A self-closing <wpt .../> has no end tag to stop at.
            if (isEmptyElement) return;

            string element = "";

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        if (reader.Name.Equals("extensions"))
                        {
                            Extensions = new GpxExtensions(reader);
                        }

                        // Text is filed by this latest start tag, and text under any tag not
                        // listed below is ignored.
                        element = reader.Name;

                        break;
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:

                        if (element.Equals("ele"))
                        {
                            Ele = reader.Value;
                        }
                        else if (element.Equals("name"))
                        {
                            Name = reader.Value;
                        }
                        else if (element.Equals("sym"))
                        {
                            Sym = reader.Value;
                        }
                        else if (element.Equals("cmt"))
                        {
                            Cmt = reader.Value;
                        }
                        else if (element.Equals("desc"))
                        {
                            Desc = reader.Value;
                        }

                        break;

                    case XmlNodeType.EndElement:

                        // Stops at the waypoint's own end tag, so the document loop resumes after
                        // it.
                        if (reader.Name.Equals("wpt")) return;

                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }

        /// <summary>
        /// Gpxウエイポイント出力
        /// </summary>
        public void Write(StreamWriter sw)
        {
            sw.Write("\n");
            sw.Write("  <wpt lat=\"" + SecurityElement.Escape(Lat) + "\" lon=\"" + SecurityElement.Escape(Lon) + "\">\n");

            if (Ele.Length > 0)
            {
                sw.Write("    <ele>" + SecurityElement.Escape(Ele) + "</ele>\n");
            }

            // Name is always written, even when empty, and so is sym below. Ele, cmt and desc are
            // written only when non-empty.
            sw.Write("    <name>" + SecurityElement.Escape(Name) + "</name>\n");

            if (Cmt.Length > 0)
            {
                sw.Write("    <cmt>" + SecurityElement.Escape(Cmt) + "</cmt>\n");
            }

            if (Desc.Length > 0)
            {
                sw.Write("    <desc>" + SecurityElement.Escape(Desc) + "</desc>\n");
            }

            sw.Write("    <sym>" + SecurityElement.Escape(Sym) + "</sym>\n");

            if (Extensions != null) Extensions.Write(sw, "    ");

            sw.Write("  </wpt>\n");
        }

        /// <summary>
        /// CSV出力
        /// </summary>
        public void WriteCSV(StreamWriter sw, string name, int alarmSpeed, bool addComment)
        {
            // Builds a line of the form lon,lat,"label@speed","comment", with lon first and the
            // speed and comment parts optional. For example, Lon "20.25", Lat "10.5", name null,
            // Name "A", alarmSpeed 40, addComment true and Cmt "x" give 20.25,10.5,"A@40","x".
            string st = Lon + "," + Lat + ",";

            // A non-empty name argument replaces the waypoint's own Name as the label. Null or
            // empty falls back to Name.
            if (name != null && name.Length > 0)
            {
                st = st + "\"" + name;
            }
            else
            {
                st = st + "\"" + Name;
            }

            // A zero or negative alarm speed adds no @ suffix.
            if (alarmSpeed > 0)
            {
                st = st + "@" + alarmSpeed + "\"";
            }
            else
            {
                st = st + "\"";
            }

            if (addComment)
            {
                st = st + ",\"" + Cmt + "\"\n";
            }
            else
            {
                st = st + "\n";
            }

            sw.Write(st);
        }

        public LatLonLimit UpdateLatLonLimit(LatLonLimit latLonLimit)
        {
            // Widens the shared limits by this single point. It throws as DLat does if Lat or Lon
            // holds no number.
            latLonLimit.Update(DLat, DLon);

            return latLonLimit;
        }
    }
}
