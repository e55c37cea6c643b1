// Stand-in for SharpKml (not served here): the KML elements the project calls, each written to and
// read from its KML 2.2 XML form. Only the members the project uses.
using System.Globalization;
using System.Xml.Linq;
using SharpKml.Base;

namespace SharpKml.Dom
{
    public abstract class Element
    {
        internal static readonly XNamespace Kml = "http://www.opengis.net/kml/2.2";

        internal abstract XElement ToXml();

        /// <summary>
        /// Here an element with any other name gives null, so it is dropped from the tree that is
        /// read. SharpKml's own parser keeps elements it does not recognise as UnknownElement
        /// objects.
        /// </summary>
        internal static Element Read(XElement element) => element.Name.LocalName switch
        {
            "kml" => new Kml { Feature = element.Elements().Select(Read).OfType<Feature>().FirstOrDefault() },
            "Document" => Document.Read(element),
            "Placemark" => Placemark.Read(element),
            "ScreenOverlay" => ScreenOverlay.Read(element),
            "Style" => Style.Read(element),
            "Polygon" => Polygon.Read(element),
            "LinearRing" => LinearRing.Read(element),
            _ => null
        };

        /// <summary>
        /// Children that are null (unset members) are not written.
        /// </summary>
        internal static XElement Make(string name, params object[] content) => new(Kml + name, content);

        internal static string Text(XElement element, string name) => element.Element(Kml + name)?.Value;

        internal static string Format(double value) => value.ToString(CultureInfo.InvariantCulture);
    }

    public class Kml : Element
    {
        public Feature Feature { get; set; }

        internal override XElement ToXml() => Make("kml", Feature?.ToXml());
    }

    public abstract class Feature : Element
    {
        public string Name { get; set; }
        public Description Description { get; set; }

        internal object[] FeatureXml() => [Name == null ? null : Make("name", Name), Description == null ? null : Make("description", Description.Text)];

        internal void ReadFeature(XElement element)
        {
            Name = Text(element, "name");
            string description = Text(element, "description");
            Description = description == null ? null : new Description { Text = description };
        }
    }

    public class Description
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// Styles are written before the features, as the KML schema orders them.
    /// </summary>
    public class Document : Feature
    {
        private readonly List<Feature> features = new();
        private readonly List<Style> styles = new();

        public IEnumerable<Feature> Features => features;
        public IEnumerable<Style> Styles => styles;

        public void AddFeature(Feature feature) => features.Add(feature);

        public void AddStyle(Style style) => styles.Add(style);

        internal override XElement ToXml() => Make("Document", FeatureXml(), styles.Select(style => style.ToXml()), features.Select(feature => feature.ToXml()));

        internal static new Document Read(XElement element)
        {
            var document = new Document();
            document.ReadFeature(element);
            foreach (Element child in element.Elements().Select(Element.Read))
            {
                if (child is Style style) document.AddStyle(style);
                else if (child is Feature feature) document.AddFeature(feature);
            }
            return document;
        }
    }

    public class Placemark : Feature
    {
        public Geometry Geometry { get; set; }
        public Uri StyleUrl { get; set; }

        internal override XElement ToXml() => Make("Placemark", FeatureXml(), StyleUrl == null ? null : Make("styleUrl", StyleUrl.OriginalString), Geometry?.ToXml());

        internal static new Placemark Read(XElement element)
        {
            var placemark = new Placemark();
            placemark.ReadFeature(element);
            string styleUrl = Text(element, "styleUrl");
            placemark.StyleUrl = styleUrl == null ? null : new Uri(styleUrl, UriKind.RelativeOrAbsolute);
            placemark.Geometry = element.Elements().Select(Element.Read).OfType<Geometry>().FirstOrDefault();
            return placemark;
        }
    }

    public class ScreenOverlay : Feature
    {
        public Icon Icon { get; set; }
        public OverlayVector Origin { get; set; }
        public ScreenVector Screen { get; set; }
        public SizeVector Size { get; set; }

        internal override XElement ToXml() => Make("ScreenOverlay", FeatureXml(),
            Icon == null ? null : Make("Icon", Make("href", Icon.Href?.OriginalString)),
            Origin?.ToXml("overlayXY"), Screen?.ToXml("screenXY"), Size?.ToXml("size"));

        internal static new ScreenOverlay Read(XElement element)
        {
            var overlay = new ScreenOverlay();
            overlay.ReadFeature(element);
            string href = element.Element(Kml + "Icon")?.Element(Kml + "href")?.Value;
            overlay.Icon = href == null ? null : new Icon { Href = new Uri(href, UriKind.RelativeOrAbsolute) };
            overlay.Origin = UnitVector.Read<OverlayVector>(element.Element(Kml + "overlayXY"));
            overlay.Screen = UnitVector.Read<ScreenVector>(element.Element(Kml + "screenXY"));
            overlay.Size = UnitVector.Read<SizeVector>(element.Element(Kml + "size"));
            return overlay;
        }
    }

    public class Icon
    {
        public Uri Href { get; set; }
    }

    public enum Unit
    {
        Fraction,
        Pixel,
        InsetPixel
    }

    /// <summary>
    /// A point of an overlay, written as the x, y, xunits and yunits attributes.
    /// </summary>
    public abstract class UnitVector
    {
        private static readonly string[] UnitNames = ["fraction", "pixels", "insetPixels"];

        public double X { get; set; }
        public double Y { get; set; }
        public Unit XUnits { get; set; }
        public Unit YUnits { get; set; }

        internal XElement ToXml(string name) => Element.Make(name,
            new XAttribute("x", Element.Format(X)), new XAttribute("y", Element.Format(Y)),
            new XAttribute("xunits", UnitNames[(int)XUnits]), new XAttribute("yunits", UnitNames[(int)YUnits]));

        internal static T Read<T>(XElement element) where T : UnitVector, new()
        {
            if (element == null) return null;
            return new T
            {
                X = double.Parse((string)element.Attribute("x"), CultureInfo.InvariantCulture),
                Y = double.Parse((string)element.Attribute("y"), CultureInfo.InvariantCulture),
                XUnits = (Unit)Array.IndexOf(UnitNames, (string)element.Attribute("xunits")),
                YUnits = (Unit)Array.IndexOf(UnitNames, (string)element.Attribute("yunits"))
            };
        }
    }

    public class OverlayVector : UnitVector { }

    public class ScreenVector : UnitVector { }

    public class SizeVector : UnitVector { }

    public class Style : Element
    {
        public string Id { get; set; }
        public LineStyle Line { get; set; }
        public PolygonStyle Polygon { get; set; }

        internal override XElement ToXml() => Make("Style",
            Id == null ? null : new XAttribute("id", Id),
            Line == null ? null : Make("LineStyle", Line.Color == null ? null : Make("color", Line.Color.ToString()), Line.Width == null ? null : Make("width", Format(Line.Width.Value))),
            Polygon == null ? null : Make("PolyStyle", Polygon.Color == null ? null : Make("color", Polygon.Color.ToString()), Polygon.Fill == null ? null : Make("fill", Polygon.Fill.Value ? "1" : "0")));

        internal static new Style Read(XElement element)
        {
            XElement line = element.Element(Kml + "LineStyle");
            XElement polygon = element.Element(Kml + "PolyStyle");
            return new Style
            {
                Id = (string)element.Attribute("id"),
                Line = line == null ? null : new LineStyle { Color = ReadColor(line), Width = Text(line, "width") is string width ? double.Parse(width, CultureInfo.InvariantCulture) : null },
                Polygon = polygon == null ? null : new PolygonStyle { Color = ReadColor(polygon), Fill = Text(polygon, "fill") is string fill ? fill == "1" : null }
            };
        }

        private static Color32? ReadColor(XElement element) => Text(element, "color") is string color ? Color32.Parse(color) : null;
    }

    public class LineStyle
    {
        public Color32? Color { get; set; }
        public double? Width { get; set; }
    }

    public class PolygonStyle
    {
        public Color32? Color { get; set; }
        public bool? Fill { get; set; }
    }

    public abstract class Geometry : Element
    {
    }

    public class Polygon : Geometry
    {
        private readonly List<InnerBoundary> innerBoundaries = new();

        public OuterBoundary OuterBoundary { get; set; }
        public IEnumerable<InnerBoundary> InnerBoundary => innerBoundaries;

        public void AddInnerBoundary(InnerBoundary innerBoundary) => innerBoundaries.Add(innerBoundary);

        internal override XElement ToXml() => Make("Polygon",
            OuterBoundary?.LinearRing == null ? null : Make("outerBoundaryIs", OuterBoundary.LinearRing.ToXml()),
            innerBoundaries.Select(inner => Make("innerBoundaryIs", inner.LinearRing?.ToXml())));

        internal static new Polygon Read(XElement element)
        {
            XElement outer = element.Element(Kml + "outerBoundaryIs")?.Element(Kml + "LinearRing");
            var polygon = new Polygon { OuterBoundary = outer == null ? null : new OuterBoundary { LinearRing = LinearRing.Read(outer) } };
            foreach (XElement inner in element.Elements(Kml + "innerBoundaryIs"))
                polygon.AddInnerBoundary(new InnerBoundary { LinearRing = LinearRing.Read(inner.Element(Kml + "LinearRing")) });
            return polygon;
        }
    }

    public class OuterBoundary
    {
        public LinearRing LinearRing { get; set; }
    }

    public class InnerBoundary
    {
        public LinearRing LinearRing { get; set; }
    }

    public class LinearRing : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }

        internal override XElement ToXml() => Make("LinearRing", Coordinates == null ? null : Make("coordinates", string.Join(" ", Coordinates)));

        internal static new LinearRing Read(XElement element)
        {
            var coordinates = new CoordinateCollection();
            string text = Text(element, "coordinates") ?? "";
            coordinates.AddRange(text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(Vector.Parse));
            return new LinearRing { Coordinates = coordinates };
        }
    }

    /// <summary>
    /// The positions of a ring, written space-separated.
    /// </summary>
    public class CoordinateCollection : List<Vector>
    {
    }
}
