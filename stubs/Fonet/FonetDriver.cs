// Stand-in for Fonet's FonetDriver (Fonet, the XSL-FO to PDF renderer, is not served). A plain
// renderer: it reads the XSL-FO, takes the text of its blocks in document order (a table row's
// cells on one line) and writes them with PDFsharp as lines of text, a new page for each
// fo:page-sequence and whenever a page fills. The FO's layout, borders and images are not drawn.
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Fonet
{
    /// <summary>
    /// Render loads the whole FO into memory, has Lines collect each page-sequence's text, and
    /// passes it to WritePages, which starts a new page at the bottom margin and uses Wrap to fit
    /// words to the page width. A document that gives no lines still gets one empty page, because
    /// PDFsharp will not save a document with no pages.
    /// </summary>
    public class FonetDriver
    {
        private static readonly XNamespace Fo = "http://www.w3.org/1999/XSL/Format";
        private const double Margin = 40;
        private const double FontSize = 9;

        /// <summary>
        /// When true (Fonet's default) the output stream is closed once the PDF is written.
        /// </summary>
        public bool CloseOnExit { get; set; } = true;

        public static FonetDriver Make()
        {
            return new FonetDriver();
        }

        public void Render(string inputFile, string outputFile)
        {
            using (FileStream input = File.OpenRead(inputFile))
            using (FileStream output = File.Create(outputFile))
            {
                Render(input, output);
            }
        }

        public void Render(Stream inputStream, Stream outputStream)
        {
            XDocument fo = XDocument.Load(inputStream);
            // PDFsharp's font resolver is global to the process, so it is set only when none is
            // set yet, and a resolver the host program installed is kept.
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            }
            XFont font = new XFont(SystemFontResolver.FamilyName, FontSize);

            PdfDocument document = new PdfDocument();
            List<XElement> sequences = fo.Descendants(Fo + "page-sequence").ToList();
            if (sequences.Count == 0 && fo.Root != null)
            {
                sequences.Add(fo.Root);
            }
            foreach (XElement sequence in sequences)
            {
                WritePages(document, font, Lines(sequence));
            }
            if (document.PageCount == 0)
            {
                document.AddPage();
            }
            document.Save(outputStream, CloseOnExit);
        }

        private static void WritePages(PdfDocument document, XFont font, List<string> lines)
        {
            PdfPage page = null;
            XGraphics graphics = null;
            double y = 0;
            double lineHeight = font.GetHeight() * 1.2;
            foreach (string line in lines)
            {
                if (page == null || y + lineHeight > page.Height.Point - Margin)
                {
                    graphics?.Dispose();
                    page = document.AddPage();
                    graphics = XGraphics.FromPdfPage(page);
                    y = Margin;
                }
                foreach (string part in Wrap(graphics, font, line, page.Width.Point - 2 * Margin))
                {
                    if (y + lineHeight > page.Height.Point - Margin)
                    {
                        graphics.Dispose();
                        page = document.AddPage();
                        graphics = XGraphics.FromPdfPage(page);
                        y = Margin;
                    }
                    graphics.DrawString(part, font, XBrushes.Black, Margin, y + font.GetHeight());
                    y += lineHeight;
                }
            }
            graphics?.Dispose();
        }

        /// <summary>
        /// One line per block and per table row, in document order; empty ones are skipped.
        /// </summary>
        private static List<string> Lines(XElement sequence)
        {
            List<string> lines = new List<string>();
            foreach (XElement element in sequence.Descendants())
            {
                string text;
                if (element.Name == Fo + "table-row")
                {
                    text = string.Join("  ", element.Elements(Fo + "table-cell").Select(cell => Text(cell)));
                }
                else if (element.Name == Fo + "block" && !element.Ancestors(Fo + "table-row").Any())
                {
                    text = string.Concat(element.Nodes().Select(node =>
                        node is XText t ? t.Value : node is XElement e && e.Name != Fo + "block" ? Text(e) : ""));
                }
                else
                {
                    continue;
                }
                text = string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                if (text.Length > 0)
                {
                    lines.Add(text);
                }
            }
            return lines;
        }

        private static string Text(XElement element)
        {
            return string.Join(" ", element.DescendantNodes().OfType<XText>().Select(t => t.Value));
        }

        private static IEnumerable<string> Wrap(XGraphics graphics, XFont font, string line, double width)
        {
            string current = "";
            foreach (string word in line.Split(' '))
            {
                string next = current.Length == 0 ? word : current + " " + word;
                if (current.Length > 0 && graphics.MeasureString(next, font).Width > width)
                {
                    yield return current;
                    current = word;
                }
                else
                {
                    current = next;
                }
            }
            yield return current;
        }
    }
}
