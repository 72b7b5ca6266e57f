/*
 * Holds the child elements of a GPX extensions block so they can be copied and written back. The
 * reader constructor starts on the extensions start tag and returns on its end tag, handing each
 * child to the GpxElement constructor. CopyTo builds a separate copy, and Write emits the children
 * between extensions tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GpxEditor
{
    /// <summary>
    /// GPX Extensions
    /// </summary>
    public class GpxExtensions
    {
        /// <summary>
        /// Children
        /// </summary>
        public List<GpxElement> Children = new List<GpxElement>();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        public GpxExtensions(XmlTextReader reader)
        {
            // An empty <extensions/> has no end tag to stop at.
            if (reader.IsEmptyElement)
            {
                return;
            }
            // Each child constructor consumes through its own end tag, so the first extensions end
            // tag seen here closes this block.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        GpxElement element = new GpxElement(reader);
                        Children.Add(element);
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.Name.Equals("extensions"))
                        {
                            return;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GpxExtensions()
        {
        }
        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="target">copy target</param>
        public void CopyTo(GpxExtensions target)
        {
            // The target's children are cleared first, so copying replaces them rather than
            // appending.
            target.Children.Clear();
            GpxElement e;
            foreach (GpxElement org in Children)
            {
                e = new GpxElement();
                org.CopyTo(e);
                target.Children.Add(e);
            }
        }
        /// <summary>
        /// Write
        /// </summary>
        /// <param name="sw">Output</param>
        /// <param name="prefix">prefix</param>
        public void Write(StreamWriter sw, string prefix)
        {
            // The wrapping tags are written even when there are no children, so an empty block
            // becomes an open and close pair.
            sw.Write(prefix + "<extensions>\n");
            foreach (var element in Children)
            {
                element.Write(sw, prefix + "  ");
            }
            sw.Write(prefix + "</extensions>\n");
        }
    }
}
