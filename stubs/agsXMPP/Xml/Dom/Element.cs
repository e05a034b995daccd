// Stands in for the agsXMPP client library: an XML element of the stream (base of the stanza types).
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x;
using agsXMPP.protocol.x.data;

namespace agsXMPP.Xml.Dom
{
    public class Element
    {
        internal string TagName;
        internal string Namespace = "";
        internal string Value = "";
        internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
        internal readonly List<Element> Children = new List<Element>();

        public bool HasTag(Type type)
        {
            return SelectSingleElement(type) != null;
        }

        public Element SelectSingleElement(Type type)
        {
            return Children.Find(c => type.IsInstanceOfType(c));
        }

        internal string GetAttribute(string name)
        {
            string value;
            return Attributes.TryGetValue(name, out value) ? value : null;
        }

        internal Element Child(string tagName)
        {
            return Children.Find(c => c.TagName == tagName);
        }

        /// <summary>Reads the element the reader stands on, with its children, into a typed element.</summary>
        internal static Element Read(XmlReader reader)
        {
            var element = Create(reader.LocalName, reader.NamespaceURI);
            element.TagName = reader.LocalName;
            element.Namespace = reader.NamespaceURI;
            var empty = reader.IsEmptyElement;
            while (reader.MoveToNextAttribute())
            {
                if (reader.Prefix != "xmlns" && reader.Name != "xmlns")
                    element.Attributes[reader.Name] = reader.Value;
            }
            if (empty)
                return element;
            var text = new StringBuilder();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                    element.Children.Add(Read(reader));
                else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA
                    || reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.SignificantWhitespace)
                    text.Append(reader.Value);
                else if (reader.NodeType == XmlNodeType.EndElement)
                    break;
            }
            element.Value = text.ToString();
            return element;
        }

        /// <summary>
        /// Only message, x in jabber:x:data and delay get typed classes here, with message matched
        /// in any namespace. Any other tag, presence and iq included, comes back as a plain
        /// Element, whereas the agsXMPP element factory maps many more stanza tags to their own
        /// classes.
        /// </summary>
        private static Element Create(string name, string ns)
        {
            if (name == "message")
                return new Message();
            if (name == "x" && ns == "jabber:x:data")
                return new Data();
            if (name == "delay")
                return new Delay();
            return new Element();
        }

        public override string ToString()
        {
            var sb = new StringBuilder("<").Append(TagName);
            if (Namespace != "")
                sb.Append(" xmlns=\"").Append(SecurityElement.Escape(Namespace)).Append('"');
            foreach (var attribute in Attributes)
                sb.Append(' ').Append(attribute.Key).Append("=\"").Append(SecurityElement.Escape(attribute.Value)).Append('"');
            if (Value == "" && Children.Count == 0)
                return sb.Append("/>").ToString();
            sb.Append('>').Append(SecurityElement.Escape(Value));
            foreach (var child in Children)
                sb.Append(child);
            return sb.Append("</").Append(TagName).Append('>').ToString();
        }
    }
}
