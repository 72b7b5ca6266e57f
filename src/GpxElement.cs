/*
 * Holds one arbitrary XML element as a tree of name, text, attributes and child elements, so GPX
 * content with no dedicated class can be carried through. The reader constructor starts with the
 * reader on a start tag, builds children recursively and returns with the reader on its own end
 * tag, so the caller's loop resumes after it. CopyTo rebuilds a separate tree in the target, and
 * Write emits the tree as indented text, two spaces deeper per level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace GpxEditor
{
    /// <summary>
    /// GPX Element
    /// </summary>
    public class GpxElement
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Value
        /// </summary>
        public string Value;
        /// <summary>
        /// Attributes
        /// </summary>
        public List<GpxAttribute> Attributes = new List<GpxAttribute>();
        /// <summary>
        /// Children
        /// </summary>
        public List<GpxElement> Children = new List<GpxElement>();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reader">XmlTextReader</param>
        public GpxElement(XmlTextReader reader)
        {
            // IsEmptyElement only means something while the reader sits on the element node, so it
            // is captured before the attribute walk moves the reader onto attributes.
            bool isEmptyElement = reader.IsEmptyElement;
            Name = reader.Name;
            if (reader.MoveToFirstAttribute())
            {
                do
                {
                    GpxAttribute attribute = new GpxAttribute(reader.Name, reader.Value);
                    Attributes.Add(attribute);
                } while (reader.MoveToNextAttribute());
            }
            if (isEmptyElement)
            {
                // Attributesが必要なブロックが<xxx .../>という閉じかたする場合が無いと思われるが一応
                return;
            }

            // Read continues from the attribute position to the first node inside the element.
            // Each child constructor consumes up to its own end tag, so an end tag that matches
            // Name here is this element's own, even when a child has the same name.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        GpxElement element = new GpxElement(reader);
                        Children.Add(element);
                        break;
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Text:
                        // When text comes in several pieces, for example before and after a child
                        // element, only the last piece is kept.
                        Value = reader.Value;
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.Name.Equals(Name))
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
        public GpxElement()
        {
        }
        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="target">copy target</param>
        public void CopyTo(GpxElement target)
        {
            // The target's lists are cleared before they are refilled, so copying into a used
            // element replaces its content rather than appending to it. Children are copied
            // recursively into new elements.
            target.Name = (string)Name.Clone();
            if (Value != null)
            {
                target.Value = (string)Value.Clone();
            }
            else
            {
                target.Value = null;
            }
            target.Attributes.Clear();
            GpxAttribute a;
            foreach (GpxAttribute org in Attributes)
            {
                a = new GpxAttribute(org.Name, org.Value);
                target.Attributes.Add(a);
            }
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
            string elementName = Name;
            foreach (GpxAttribute a in Attributes)
            {
                // Attribute values and text are escaped, so a quote or & inside comes back as read.
                elementName = elementName + " " + a.Name + "=\"" + SecurityElement.Escape(a.Value) + "\"";
            }
            // Children take precedence, so an element with both children and text writes only the
            // children. A null Value gives a self-closing tag, while an empty string gives an open
            // and close pair.
            if (Children.Count > 0)
            {
                sw.Write(prefix + "<" + elementName + ">\n");
                foreach (var element in Children)
                {
                    element.Write(sw, prefix + "  ");
                }
                sw.Write(prefix + "</" + Name + ">\n");
            }
            else if (Value == null)
            {
                sw.Write(prefix + "<" + elementName + "/>\n");
            }
            else
            {
                sw.Write(prefix + "<" + elementName + ">" + SecurityElement.Escape(Value) + "</" + Name + ">\n");
            }
        }
    }
}
