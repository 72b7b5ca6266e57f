/*
 * Represents one point of a GPX route and keeps every value, coordinates included, as the text
 * read from the file. DLat and DLon convert the coordinate text to and from doubles. Read takes
 * lat and lon from the rtept attributes and the other fields from the text of its children. Write
 * emits the point, leaving out optional fields that are empty, and CopyTo makes an independent
 * copy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Xml;
using System.Collections.Generic;

namespace GpxEditor
{
    public class GpxRoutePoint
    {
        // 必須項目
        public string Lat = "";
        /// <summary>
        /// Coordinates stay as text, so reading and then writing keeps the file's own digits unless
        /// DLat or DLon is set.
        /// </summary>
        public string Lon = "";

        // 任意項目
        public string Ele = "";
        public string Name = "";
        public string Cmt = "";
        public string Desc = "";
        public string Sym = "";

        /// <summary>
        /// Null means there is no extensions element, and Write then emits none.
        /// </summary>
        public GpxExtensions Extensions = null;

        /// <summary>
        /// Both read and write a dot as the decimal point, whatever the locale. The getter throws on
        /// empty or non-numeric text. The setter stores seven decimal places.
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

        /// <summary>
        /// Same conversion as DLat. For example, setting -0.25 stores "-0.2500000".
        /// </summary>
        public double DLon
        {
            get
            {
                return Convert.ToDouble(Lon, CultureInfo.InvariantCulture);
            }
            set
            {
                Lon = String.Format(CultureInfo.InvariantCulture, "{0:F7}", value);
            }
        }

        /// <summary>
        /// Every string field is copied. The extensions block is copied only when present, and
        /// otherwise the target keeps its own Extensions.
        /// </summary>
        public void CopyTo(GpxRoutePoint target)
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

        /// <summary>
        /// Gpxルートポイント読込
        /// </summary>
        public void Read(XmlTextReader reader)
        {
            // Captured before moving to the attributes, because IsEmptyElement reports false while
            // the reader is on an attribute node.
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
            // A self-closing <rtept .../> has no end tag to stop at.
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

                        // Text is filed by the latest start tag. Text directly inside any child
                        // not listed below is ignored.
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
                        else if (element.Equals("cmt"))
                        {
                            Cmt = reader.Value;
                        }
                        else if (element.Equals("desc"))
                        {
                            Desc = reader.Value;
                        }
                        else if (element.Equals("sym"))
                        {
                            Sym = reader.Value;
                        }

                        break;

                    case XmlNodeType.EndElement:

                        // Reading stops at the point's own end tag and leaves the reader there, so
                        // the route's Read continues after it.
                        if (reader.Name.Equals("rtept")) return;

                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }

        /// <summary>
        /// Gpxルートポイント出力
        /// </summary>
        public void Write(StreamWriter sw)
        {
            // Lat and Lon are written as stored, only escaped, so an unparsed value goes back out
            // unchanged.
            sw.Write("    <rtept lat=\"" + SecurityElement.Escape(Lat) + "\" lon=\"" + SecurityElement.Escape(Lon) + "\">\n");
            

            if (Ele.Length > 0)
            {
                sw.Write("      <ele>" + SecurityElement.Escape(Ele) + "</ele>\n");
            }

            // Name is always written, even when empty. Ele, cmt, desc and sym appear only when
            // non-empty, so an empty field reads back empty.
            sw.Write("      <name>" + SecurityElement.Escape(Name) + "</name>\n");

            if (Cmt.Length > 0)
            {
                sw.Write("      <cmt>" + SecurityElement.Escape(Cmt) + "</cmt>\n");
            }

            if (Desc.Length > 0)
            {
                sw.Write("      <desc>" + SecurityElement.Escape(Desc) + "</desc>\n");
            }

            if (Sym.Length > 0)
            {
                sw.Write("      <sym>" + SecurityElement.Escape(Sym) + "</sym>\n");
            }

            // Extensions go last, at the same indent as the other children.
            if (Extensions != null) Extensions.Write(sw, "      ");

            sw.Write("    </rtept>\n");
        }
    }
}
