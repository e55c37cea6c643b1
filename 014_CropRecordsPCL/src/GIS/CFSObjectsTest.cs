/*
 * Holds a set of map drawing attributes (colors, line width, label and point settings) and
 * converts them between objects and XML. Loading writes the text into a stream and parses it with
 * LINQ to XML. Each child of the DrawingAttributes root then goes to a per-field handler that
 * overwrites only values that parse, so anything missing or malformed keeps the default set by
 * CR_PELDANEX_VAF_Drawing's constructor. Saving serializes the same CR_PELDANEX_VAF_Drawing object
 * with XmlSerializer, whose root and element names match what the loader expects. Colors are kept
 * as separate integer channels, can be reduced to byte RGBA values, and the factory packs those
 * into and out of single integers with red in the lowest byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace CropRecordsPCL.GIS 
{
    /// <summary>
    /// DrawingAttributes is created once in each constructor and never replaced, so loading and the
    /// standard preset both change properties of that one object; the text constructor starts from
    /// defaults and overlays whatever the XML supplies.
    /// </summary>
    public class CR_PELDANEX_VAF
    {
        public CR_PELDANEX_VAF_Drawing DrawingAttributes { get; }
        public CR_PELDANEX_VAF()
        {
            DrawingAttributes = new CR_PELDANEX_VAF_Drawing();
        }

        /// <summary>
        /// Malformed XML makes XDocument.Load throw out of this constructor, while well-formed XML
        /// with a different root leaves every default in place.
        /// </summary>
        public CR_PELDANEX_VAF(string text)
        {
            DrawingAttributes = new CR_PELDANEX_VAF_Drawing();
            LoadFromText(text);
        }

        void LoadFromText(string text)
        {
            // The stream is disposed once parsing ends; StreamFromString leaves its StreamWriter
            // undisposed, so the stream is still open when it arrives here.
            using (Stream xml = StreamFromString(text))
            {
                XDocument doc = XDocument.Load(xml);
                // doc.Element looks only at the root, so the attributes must be the root element,
                // named DrawingAttributes with no namespace; any other root gives null and nothing
                // is loaded.
                XElement d = doc.Element(XName.Get("DrawingAttributes"));
                if (d != null)
                {
                    // Children are applied in document order, so a repeated element overwrites the
                    // value set by an earlier one.
                    foreach (XElement textElement in d.Elements())
                    {
                        ProcessElement(textElement);
                    }
                }
            }
        }

        /// <summary>
        /// The output can be read back by LoadFromText because the serialized root is
        /// DrawingAttributes (from the XmlRoot attribute) and each property becomes a child element
        /// named after it, with colors as nested Blue, Green, Red and Reserved elements.
        /// </summary>
        public string ToXML()
        {
            using (var memoryStream = new MemoryStream())
            {
                var settings = new XmlWriterSettings
                {
                    CloseOutput = false,
                    Encoding = System.Text.Encoding.UTF8,
                    OmitXmlDeclaration = false,
                    Indent = true,
                };

                // The writer is disposed before ToArray so its buffered output reaches the memory
                // stream; CloseOutput false keeps that stream open for the outer using to dispose.
                using (var textWriter = XmlWriter.Create(memoryStream, settings))
                {
                    var xsSubmit = new XmlSerializer(typeof(CR_PELDANEX_VAF_Drawing));
                    xsSubmit.Serialize(textWriter, DrawingAttributes);
                }
                // Decodes with the same UTF-8 encoding the writer used.
                return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Dispatches on the local name only, so namespaces are ignored, and unlisted element names
        /// are skipped without error.
        /// </summary>
        void ProcessElement(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "DrawingLineColor":
                    ProcessDrawingLineColor(element);
                    break;
                case "DrawingFillColor":
                    ProcessDrawingFillColor(element);
                    break;
                case "LabelColor":
                    ProcessLabelColor(element);
                    break;
                case "DrawingLineWidth":
                    ProcessDrawingLineWidth(element);
                    break;
                case "FillPolygon":
                    ProcessFillPolygon(element);
                    break;
                case "DrawLabels":
                    ProcessDrawLabels(element);
                    break;
                case "LabelAlignment":
                    ProcessLabelAlignment(element);
                    break;
                case "LabelRotation":
                    ProcessLabelRotation(element);
                    break;
                case "LabelFont":
                    ProcessLabelFont(element);
                    break;
                case "LabelSize":
                    ProcessLabelSize(element);
                    break;
                case "LabelField":
                    ProcessLabelField(element);
                    break;
                case "LabelPrecision":
                    ProcessLabelPrecision(element);
                    break;
                case "DrawThematic":
                    ProcessDrawThematic(element);
                    break;
                case "PointStyle":
                    ProcessPointStyle(element);
                    break;
                case "PointFixedSize":
                    ProcessPointFixedSize(element);
                    break;
                case "PointWorldSize":
                    ProcessPointWorldSize(element);
                    break;
                case "DrawWithWorldSize":
                    ProcessDrawWithWorldSize(element);
                    break;
                case "ThematicColumn":
                    ProcessThematicColumn(element);
                    break;
                case "LayerContents":
                    ProcessLayerContents(element);
                    break;
            }
        }

        void ProcessDrawingLineColor(XElement element)
        {
            if (element.Name.LocalName == "DrawingLineColor")
            {
                ProcessColor(DrawingAttributes.DrawingLineColor, element);
            }
        }

        void ProcessDrawingFillColor(XElement element)
        {
            if (element.Name.LocalName == "DrawingFillColor")
            {
                ProcessColor(DrawingAttributes.DrawingFillColor, element);
            }
        }

        void ProcessLabelColor(XElement element)
        {
            if (element.Name.LocalName == "LabelColor")
            {
                ProcessColor(DrawingAttributes.LabelColor, element);
            }
        }

        /// <summary>
        /// Updates the given color's channels in place from child elements named Blue, Green and
        /// Red. A channel that is missing or not an integer keeps its current value, and Reserved
        /// is never read, so a loaded color keeps the Reserved value it already had.
        /// </summary>
        void ProcessColor(CR_PELDANEX_VAF_Color cr_PELDANEX_VAF_Color, XElement element)
        {
            foreach (var colorElement in element.Elements())
            {
                var name = colorElement.Name.LocalName;
                switch (name)
                {
                    case "Blue":
                        {
                            int blue = 0;
                            if (int.TryParse(colorElement.Value, out blue))
                            {
                                cr_PELDANEX_VAF_Color.Blue = blue;
                            }
                        }
                        break;
                    case "Green":
                        {
                            int green = 0;
                            if (int.TryParse(colorElement.Value, out green))
                            {
                                cr_PELDANEX_VAF_Color.Green = green;
                            }
                        }
                        break;
                    case "Red":
                        {
                            int red = 0;
                            if (int.TryParse(colorElement.Value, out red))
                            {
                                cr_PELDANEX_VAF_Color.Red = red;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The integer fields all follow this pattern: the value is assigned only if int.TryParse
        /// succeeds, so text like "1.5" or an empty element leaves the previous value.
        /// </summary>
        void ProcessDrawingLineWidth(XElement element)
        {
            int lineWidth = 0;
            if (int.TryParse(element.Value, out lineWidth))
            {
                DrawingAttributes.DrawingLineWidth = lineWidth;
            }
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any letter case and with surrounding
        /// whitespace, but not "1" or "0"; those leave the previous value.
        /// </summary>
        void ProcessFillPolygon(XElement element)
        {
            bool fillPolygon = false;
            if (bool.TryParse(element.Value, out fillPolygon))
            {
                DrawingAttributes.FillPolygon = fillPolygon;
            }
        }

        void ProcessDrawLabels(XElement element)
        {
            bool drawLabels = false;
            if (bool.TryParse(element.Value, out drawLabels))
            {
                DrawingAttributes.DrawLabels = drawLabels;
            }
        }

        /// <summary>
        /// The string fields take the element text as it is, including an empty string, without
        /// checking it.
        /// </summary>
        void ProcessLabelAlignment(XElement element)
        {
            DrawingAttributes.LabelAlignment = element.Value;
        }

        void ProcessLabelRotation(XElement element)
        {
            int labelRotation = 0;
            if (int.TryParse(element.Value, out labelRotation))
            {
                DrawingAttributes.LabelRotation = labelRotation;
            }
        }

        void ProcessLabelFont(XElement element)
        {
            DrawingAttributes.LabelFont = element.Value;
        }

        void ProcessLabelSize(XElement element)
        {
            int labelSize = 0;
            if (int.TryParse(element.Value, out labelSize))
            {
                DrawingAttributes.LabelSize = labelSize;
            }
        }

        void ProcessLabelField(XElement element)
        {
            DrawingAttributes.LabelField = element.Value;
        }

        void ProcessLabelPrecision(XElement element)
        {
            DrawingAttributes.LabelPrecision = element.Value;
        }

        void ProcessDrawThematic(XElement element)
        {
            bool drawThematic = false;
            if (bool.TryParse(element.Value, out drawThematic))
            {
                DrawingAttributes.DrawThematic = drawThematic;
            }
        }

        void ProcessPointStyle(XElement element)
        {
            int pointStyle = 0;
            if (int.TryParse(element.Value, out pointStyle))
            {
                DrawingAttributes.PointStyle = pointStyle;
            }
        }

        void ProcessPointFixedSize(XElement element)
        {
            int pointFixedSize = 0;
            if (int.TryParse(element.Value, out pointFixedSize))
            {
                DrawingAttributes.PointFixedSize = pointFixedSize;
            }
        }

        void ProcessPointWorldSize(XElement element)
        {
            int pointWorldSize = 0;
            if (int.TryParse(element.Value, out pointWorldSize))
            {
                DrawingAttributes.PointWorldSize = pointWorldSize;
            }
        }

        void ProcessDrawWithWorldSize(XElement element)
        {
            bool drawWithWorldSize = false;
            if (bool.TryParse(element.Value, out drawWithWorldSize))
            {
                DrawingAttributes.DrawWithWorldSize = drawWithWorldSize;
            }
        }

        void ProcessThematicColumn(XElement element)
        {
            DrawingAttributes.ThematicColumn = element.Value;
        }

        void ProcessLayerContents(XElement element)
        {
            DrawingAttributes.LayerContents = element.Value;
        }

        /// <summary>
        /// Writes the text with StreamWriter's default encoding and rewinds to position 0 so
        /// XDocument.Load reads from the start. The writer is not disposed, because disposing it
        /// would also close the returned stream.
        /// </summary>
        private Stream StreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Returns a fixed preset that differs from the plain defaults: fill polygons off, label
        /// size 200, labels taken from AUTO_ID, point fixed size 2 and world-size drawing on. Each
        /// color is a new object. Because the constructor takes blue, green, red and reserved in
        /// that order, the fill color (0, 0, 255, 0) sets Red to 255 and the other channels to 0.
        /// </summary>
        public static CR_PELDANEX_VAF GetStandardSoilSamplesGKTVAF()
        {
            var peldanex_vaf = new CR_PELDANEX_VAF();

            var drawingAttributes = peldanex_vaf.DrawingAttributes;
            drawingAttributes.DrawingLineColor = new CR_PELDANEX_VAF_Color(0, 0, 0, 0);
            drawingAttributes.DrawingFillColor = new CR_PELDANEX_VAF_Color(0, 0, 255, 0);
            drawingAttributes.LabelColor = new CR_PELDANEX_VAF_Color(0, 0, 0, 0);
            drawingAttributes.DrawingLineWidth = 1;
            drawingAttributes.FillPolygon = false;
            drawingAttributes.DrawLabels = true;
            drawingAttributes.LabelAlignment = "Center";
            drawingAttributes.LabelRotation = 0;
            drawingAttributes.LabelFont = "Arial";
            drawingAttributes.LabelSize = 200;
            drawingAttributes.LabelField = "AUTO_ID";
            drawingAttributes.LabelPrecision = "0";
            drawingAttributes.DrawThematic = false;
            drawingAttributes.PointStyle = 1;
            drawingAttributes.PointFixedSize = 2;
            drawingAttributes.PointWorldSize = 10;
            drawingAttributes.DrawWithWorldSize = true;
            drawingAttributes.ThematicColumn = "Notta";
            drawingAttributes.LayerContents = "0";

            return peldanex_vaf;
        }
    }

    /// <summary>
    /// XmlRoot names the serialized root DrawingAttributes, which LoadFromText requires.
    /// XmlSerializer needs the public parameterless constructor and the public get/set properties
    /// used here.
    /// </summary>
    [XmlRoot("DrawingAttributes")]
    public class CR_PELDANEX_VAF_Drawing
    {
        public CR_PELDANEX_VAF_Color DrawingLineColor { get; set; }
        public CR_PELDANEX_VAF_Color DrawingFillColor { get; set; }
        public CR_PELDANEX_VAF_Color LabelColor { get; set; }
        public int DrawingLineWidth { get; set; }
        public bool FillPolygon { get; set; }
        public bool DrawLabels { get; set; }
        public string LabelAlignment { get; set; }
        public int LabelRotation { get; set; }
        public string LabelFont { get; set; }
        public int LabelSize { get; set; }
        public string LabelField { get; set; }
        public string LabelPrecision { get; set; }
        public bool DrawThematic { get; set; }
        public int PointStyle { get; set; }
        public int PointFixedSize { get; set; }
        public int PointWorldSize { get; set; }
        public bool DrawWithWorldSize { get; set; }
        public string ThematicColumn { get; set; }
        public string LayerContents { get; set; }

        /// <summary>
        /// These defaults are what any field missing from loaded XML keeps. The three colors start
        /// as separate instances, so editing one in place does not change the others.
        /// </summary>
        public CR_PELDANEX_VAF_Drawing()
        {
            DrawingLineColor = new CR_PELDANEX_VAF_Color();
            DrawingFillColor = new CR_PELDANEX_VAF_Color();
            LabelColor = new CR_PELDANEX_VAF_Color();
            DrawingLineWidth = 1;
            FillPolygon = true; // true false
            DrawLabels = true; // true false
            LabelAlignment = "Center"; // Center
            LabelRotation = 0;
            LabelFont = "Arial"; // Arial
            LabelSize = 100; // So long as it is large enough
            LabelField = ""; // blank to start with
            LabelPrecision = "0"; // this should remain zero i think
            DrawThematic = false; // true or false
            PointStyle = 1; // 1, seems to work
            PointFixedSize = 5; // So long as it is large enough
            PointWorldSize = 10; // shouldn't matter as threshold is zero
            DrawWithWorldSize = false; // Threshold is set to 0 anyways, so not important
            ThematicColumn = ""; // blank
            LayerContents = "0"; // should all be in nowhere
        }
    }

    /// <summary>
    /// Channels are plain ints with no range check; only the lowest byte of each survives
    /// conversion to CR_RGBA.
    /// </summary>
    public class CR_PELDANEX_VAF_Color
    {
        public int Blue { get; set; }
        public int Green { get; set; }
        public int Red { get; set; }
        public int Reserved { get; set; }

        public CR_PELDANEX_VAF_Color()
        {
            Blue = 0;
            Green = 0;
            Red = 0;
            Reserved = 0;
        }

        /// <summary>
        /// The parameters run blue, green, red, reserved, not in red-first order.
        /// </summary>
        public CR_PELDANEX_VAF_Color(int blue, int green, int red, int reserved)
        {
            Blue = blue;
            Green = green;
            Red = red;
            Reserved = reserved;
        }

        /// <summary>
        /// BitConverter.GetBytes returns the int's bytes in machine order, so index 0 on
        /// little-endian and index 3 on big-endian both pick the least significant byte. Values are
        /// cut to that byte, not clamped: Red 300 (0x12C) becomes 44 (0x2C), and -1 becomes 255.
        /// Alpha is always fully opaque and Reserved is ignored.
        /// </summary>
        public CR_RGBA toCF_RGBA()
        {
            int index = BitConverter.IsLittleEndian ? 0 : 3;
            return new CR_RGBA(BitConverter.GetBytes(Red)[index], BitConverter.GetBytes(Green)[index], BitConverter.GetBytes(Blue)[index], Byte.MaxValue);
        }
    }

    public class CR_RGBA
    {
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public byte Alpha { get; set; }

        public CR_RGBA()
        {
            Red = 0;
            Green = 0;
            Blue = 0;
            Alpha = Byte.MaxValue;
        }

        public CR_RGBA(Byte red, Byte green, Byte blue, Byte alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        /// <summary>
        /// The casts to object compare references, so this operator does not call itself. The same
        /// reference, including both null, is equal; exactly one null is unequal; otherwise all
        /// four channels must match.
        /// </summary>
        public static bool operator ==(CR_RGBA rgba1, CR_RGBA rgba2)
        {
            if ((object)rgba1 == (object)rgba2)
            {
                return true;
            }

            if ((object)rgba1 == null || (object)rgba2 == null)
            {
                return false;
            }

            return (rgba1.Red == rgba2.Red && rgba1.Green == rgba2.Green && rgba1.Blue == rgba2.Blue && rgba1.Alpha == rgba2.Alpha);
        }

        public static bool operator !=(CR_RGBA rgba1, CR_RGBA rgba2)
        {
            return !(rgba1 == rgba2);
        }

        /// <summary>
        /// Returns false for null or any object that is not a CR_RGBA, otherwise uses the channel
        /// comparison in ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            var data = obj as CR_RGBA;
            return (object)data != null && this == data;
        }

        /// <summary>
        /// Mixes the four channels so that colors equal under == get the same hash; unchecked lets
        /// the multiplication wrap instead of throwing in a checked build.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + Red.GetHashCode();
                hash = hash * 23 + Green.GetHashCode();
                hash = hash * 23 + Blue.GetHashCode();
                hash = hash * 23 + Alpha.GetHashCode();
                return hash;
            }
        }
    }

    public static class CR_RGBA_Factory
    {
        /// <summary>
        /// Reads the int's bytes in machine order. On a little-endian machine the lowest byte
        /// becomes Red, the next Green and the next Blue, and the top byte is dropped while alpha
        /// is forced to 255. For example, 0x00FF0000 gives Red 0, Green 0 and Blue 255. This
        /// reverses ToBGRInt, except for alpha.
        /// </summary>
        public static CR_RGBA FromBGRInt(int webSnapColor)
        {
            byte[] colorBytes = BitConverter.GetBytes(webSnapColor);
            return new CR_RGBA(colorBytes[0], colorBytes[1], colorBytes[2], byte.MaxValue);
        }

        /// <summary>
        /// Lays the bytes out most significant first (alpha, blue, green, red) and reverses them on
        /// little-endian machines, so ToInt32 gives Alpha&lt;&lt;24 | Blue&lt;&lt;16 |
        /// Green&lt;&lt;8 | Red on either byte order. Opaque red (255, 0, 0, 255) gives 0xFF0000FF,
        /// which is the negative int -16776961 because alpha fills the sign bit.
        /// </summary>
        public static int ToBGRInt(this CR_RGBA rgba)
        {
            byte[] colorBytes = new byte[] { rgba.Alpha, rgba.Blue, rgba.Green, rgba.Red };
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(colorBytes);
            }
            return BitConverter.ToInt32(colorBytes, 0);
        }

        /// <summary>
        /// Generates a BGR int from the color's red, green and blue channels, with the alpha byte set to 0.
        /// </summary>
        /// <returns>The BGR int.</returns>
        /// <param name="rgba">Rgba.</param>
        public static int ToBGRInt(this SkiaSharp.SKColor rgba)
        {
            // With the top byte fixed at 0 the result is at most 0x00FFFFFF and never negative,
            // whatever the SKColor's alpha.
            byte[] colorBytes = new byte[] { 0, rgba.Blue, rgba.Green, rgba.Red }; // 0 => alpha
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(colorBytes);
            }
            return BitConverter.ToInt32(colorBytes, 0);
        }

        /// <summary>
        /// Same layout without a color object: r = 1, g = 2, b = 3 gives 0x00030201, which is
        /// 197121.
        /// </summary>
        public static int BGRInt(byte r, byte g, byte b)
        {
            byte[] colorBytes = new byte[] { 0, b, g, r }; // 0 => alpha
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(colorBytes);
            }
            return BitConverter.ToInt32(colorBytes, 0);
        }
    }
}
