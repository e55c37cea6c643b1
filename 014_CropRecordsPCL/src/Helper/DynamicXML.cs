/*
 * Wraps an XML element so its attributes and child elements can be read as dynamic members, for
 * example doc.Farm.Name. Parse and Load read the root element from a string or a file. Namespaces
 * are stripped before wrapping, so lookups match by local name only. TryGetMember checks
 * attributes before elements and always returns true, so a missing name yields null instead of a
 * binder error.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Xml.Linq;

namespace CropRecordsPCL.Helper
{
    public class DynamicXML : DynamicObject
    {
        private readonly XElement _root;

        public DynamicXML(XElement root)
        {
            _root = RemoveNamespaces(root);
        }

        public static DynamicXML Parse(string xmlString)
        {
            return new DynamicXML(RemoveNamespaces(XDocument.Parse(xmlString).Root));
        }

        public static DynamicXML Load(string filename)
        {
            return new DynamicXML(RemoveNamespaces(XDocument.Load(filename).Root));
        }

        /// <summary>
        /// Rebuilds the element tree with local names. It drops xmlns declarations and keeps the
        /// other attributes under their local names. A leaf keeps its text. An element with
        /// children keeps only its child elements and attributes, so text mixed among the children
        /// is not copied.
        /// </summary>
        static XElement RemoveNamespaces(XElement xElem)
        {
            var attrs = xElem.Attributes();

            var attrsProc = attrs.Where(a => { return !a.IsNamespaceDeclaration; })
                                 .Select(n => new XAttribute(n.Name.LocalName, n.Value))
                                 .ToList();

            if (!xElem.HasElements)
                return new XElement(xElem.Name.LocalName, attrsProc) { Value = xElem.Value };
            var node = new XElement(xElem.Name.LocalName, xElem.Elements().Select(e => RemoveNamespaces(e)));
            node.Add(attrsProc);
            return node;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = null;

            // !! return an attribute value
            var att = _root.Attribute(binder.Name);
            if (att != null)
            {
                result = att.Value;
            }
            else
            {                                
                var elements = _root.Elements(binder.Name);
                // Two or more children with the same name become a List. Each item is a nested
                // DynamicXML if it has child elements and its text otherwise, so a repeated leaf
                // loses its attributes.
                if (elements.Count() > 1)
                {
                    // !! when there are two or more elements with the same name return a dynamic list
                    result = elements.Select(n =>
                    {
                        return n.HasElements ? (dynamic)new DynamicXML(n) : n.Value;
                    }).ToList();
                }
                else
                {
                    // return a dynamic object
                    var element = _root.Element(binder.Name);
                    if (element != null)
                    {
                        // A single child with no children and no attributes comes back as plain
                        // text; any other child is wrapped in a new DynamicXML.
                        result = !element.HasElements && !element.HasAttributes
                                     ? element.Value
                                     : new DynamicXML(element);
                    }
                }
            }
            return true;
        }
    }
}
