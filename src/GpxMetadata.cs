/*
 * Holds the GPX metadata block: a link, a timestamp and the four bounds values, all kept as
 * strings. Read consumes the reader from the metadata start tag to its end tag. It fills fields
 * from the attributes of link and bounds and from the text of the text and time elements. Write
 * emits the same structure.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;

namespace GpxEditor
{
    public class GpxMetadata
    {
        /// <summary>
        /// Defaults kept for a new document. Read replaces only the fields whose tags or attributes
        /// it finds.
        /// </summary>
        public string LinkHref = "http://www.garmin.com";
        public string LinkText = "Garmin International";
        public string Time = "2009-05-28T00:00:00Z";
        /// <summary>
        /// Bounds start empty and stay so until they are read from a file or set by
        /// GpxData.UpdateLatLonLimit. Write emits them even when they are empty.
        /// </summary>
        public string MaxLat = "";
        public string MaxLon = "";
        public string MinLat = "";
        public string MinLon = "";

        public GpxMetadata()
        {
            // Replaces the initializer's fixed time with the current UTC time, so a new document
            // carries its creation time.
            Time = GpxData.TimeString(DateTime.UtcNow);
        }

        /// <summary>
        /// Metadataデータ読込
        /// </summary>
        public void Read(XmlTextReader reader)
        {
            // Name of the latest start element. Text nodes are routed by it, so text inside link's
            // text child sets LinkText and text inside time sets Time.
            string element = "";
            // An empty <metadata/> has no end tag to stop at.
            if (reader.IsEmptyElement) return;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:

                        // linkタグ
                        if (reader.Name.Equals("link"))
                        {              

                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    // href
                                    if (reader.Name.Equals("href"))
                                    {
                                        LinkHref = reader.Value;
                                    }
                                }
                                while (reader.MoveToNextAttribute());
                            }

                            // boundsタグ
                        }
                        else if (reader.Name.Equals("bounds"))
                        {
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    if (reader.Name.Equals("maxlat"))
                                    {
                                        MaxLat = reader.Value;
                                    }
                                    else if (reader.Name.Equals("maxlon"))
                                    {
                                        MaxLon = reader.Value;
                                    }
                                    else if (reader.Name.Equals("minlat"))
                                    {
                                        MinLat = reader.Value;
                                    }
                                    else if (reader.Name.Equals("minlon"))
                                    {
                                        MinLon = reader.Value;
                                    }
                                }
                                while (reader.MoveToNextAttribute());
                            }
                        }

                        // After the attribute walk the reader sits on the last attribute, so for
                        // link and bounds this holds that attribute's name. No text case matches
                        // those names.
                        element = reader.Name;

                        break;
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:

                        // link
                        if (element.Equals("text"))
                        {
                            LinkText = reader.Value;

                            // time
                        }
                        else if (element.Equals("time"))
                        {
                            Time = reader.Value;
                        }
                        break;

                    case XmlNodeType.EndElement:

                        // Only the metadata end tag stops reading. Other end tags leave element
                        // unchanged, so it still names the last start tag.
                        if (reader.Name.Equals("metadata")) return;

                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }

        /// <summary>
        /// Metadataデータ出力
        /// </summary>
        public void Write(StreamWriter sw)
        {
            // Written in a fixed order: link with its text, then time, then a self-closing bounds
            // element.
            sw.Write("\n");
            sw.Write("  <metadata>\n");
            sw.Write("    <link href=\"" + SecurityElement.Escape(LinkHref) + "\">\n");
            sw.Write("      <text>" + SecurityElement.Escape(LinkText) + "</text>\n");
            sw.Write("    </link>\n");
            sw.Write("    <time>" + SecurityElement.Escape(Time) + "</time>\n");
            sw.Write("    <bounds maxlat=\"" + SecurityElement.Escape(MaxLat) +
                                "\" maxlon=\"" + SecurityElement.Escape(MaxLon) +
                                "\" minlat=\"" + SecurityElement.Escape(MinLat) +
                                "\" minlon=\"" + SecurityElement.Escape(MinLon) +
                                "\"/>\n");
            sw.Write("  </metadata>\n");
        }
    }
}
