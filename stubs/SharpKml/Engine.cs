// Stand-in for SharpKml (not served here): the KML file, saved and loaded as XML.
using System.Text;
using System.Xml;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public class KmlFile
    {
        private KmlFile(Element root)
        {
            Root = root;
        }

        public Element Root { get; }

        /// <summary>
        /// duplicates (whether repeated ids are allowed) is not checked here.
        /// </summary>
        public static KmlFile Create(Element root, bool duplicates) => new(root);

        public static KmlFile Load(Stream stream) => new(Element.Read(XDocument.Load(stream).Root));

        public void Save(Stream stream)
        {
            using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
            new XDocument(Root.ToXml()).Save(writer);
        }
    }
}
