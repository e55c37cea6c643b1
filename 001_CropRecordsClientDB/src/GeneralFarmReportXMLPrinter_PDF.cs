/*
 * Builds a PDF farm report with MigraDocCore and parses its RTF body into formatted runs.
 * CreatePDF2 lays out a Letter page: an optional logo, a header, the body, then a footer. It
 * renders and saves the document to the given path. ReadRtfRuns walks the RTF one character at a
 * time. It keeps a stack of formatting states, one per open brace, and a depth marker for groups
 * whose text is dropped. It yields flat runs that CreatePDF2 turns into MigraDoc paragraphs and
 * formatted text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Extensions.Logging;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace CropRecordsClientDB
{
    public partial class GeneralFarmReportXMLPrinter
    {
        /// <summary>
        /// Writes the report as a PDF: the consultant's logo and the farm, date, attention and fax
        /// lines, then the report text with the bold, italic, underline and size of its RTF runs,
        /// then who made it. Returns false, after logging, when the PDF cannot be written.
        /// </summary>
        private bool CreatePDF2(GeneralFarmReportXML report, string pdfPath)
        {
            try
            {
                // MigraDocCore needs an image loader before ImageSource.FromFile can be used. The
                // check sets the process-wide loader only when none is set yet.
                if (ImageSource.ImageSourceImpl == null)
                {
                    ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
                }

                Document document = new Document();
                document.Styles["Normal"].Font.Size = 10;
                Section section = document.AddSection();
                section.PageSetup.PageFormat = PageFormat.Letter;
                section.PageSetup.LeftMargin = Unit.FromInch(0.75);
                section.PageSetup.RightMargin = Unit.FromInch(0.75);

                // The logo is added only when a path is given and the file exists, so a missing
                // logo file still produces a PDF.
                if (report.ConsultantLogoPath != "" && File.Exists(report.ConsultantLogoPath))
                {
                    Image logo = section.AddImage(ImageSource.FromFile(report.ConsultantLogoPath));
                    logo.Height = Unit.FromInch(0.8);
                    logo.LockAspectRatio = true;
                }

                Paragraph header = section.AddParagraph();
                header.Format.SpaceBefore = Unit.FromPoint(6);
                header.AddFormattedText(report.FarmName, TextFormat.Bold).Size = 14;
                header.AddLineBreak();
                header.AddText(report.DatePrinted);
                if (report.Attention != "")
                {
                    header.AddLineBreak();
                    header.AddText("Attention: " + report.Attention);
                }
                if (report.Fax != "")
                {
                    header.AddLineBreak();
                    header.AddText("Fax: " + report.Fax);
                }

                Paragraph body = section.AddParagraph();
                body.Format.SpaceBefore = Unit.FromPoint(12);
                foreach (RtfRun run in ReadRtfRuns(report.ReportTextRTF))
                {
                    // A paragraph-break run starts a new MigraDoc paragraph and carries no text.
                    // Plain-text input ends with a break, so an empty paragraph comes before the
                    // footer.
                    if (run.NewParagraph)
                    {
                        body = section.AddParagraph();
                        continue;
                    }
                    FormattedText text = body.AddFormattedText(run.Text);
                    text.Bold = run.Bold;
                    text.Italic = run.Italic;
                    text.Underline = run.Underline ? Underline.Single : Underline.None;
                    // Runs with no \fs keep 10 points, the same size as the Normal style set
                    // above.
                    text.Size = run.Size;
                }

                Paragraph footer = section.AddParagraph();
                footer.Format.SpaceBefore = Unit.FromPoint(12);
                footer.AddText(report.CreatedBy);
                footer.AddLineBreak();
                footer.AddText(report.Cellular);

                // The true argument asks the renderer for Unicode text encoding.
                PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
                renderer.Document = document;
                renderer.RenderDocument();
                renderer.PdfDocument.Save(pdfPath);
                // Success is judged by whether the file exists after saving, not only by the
                // absence of an exception.
                return File.Exists(pdfPath);
            }
            catch (Exception ex)
            {
                // Any exception from building, rendering or saving ends up here and becomes a
                // false result.
                m_logger.LogError(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// One parse unit: either formatted text or a paragraph break. It also serves as the
        /// formatting state saved on the brace stack.
        /// </summary>
        private class RtfRun
        {
            public string Text = "";
            public bool Bold;
            public bool Italic;
            public bool Underline;
            public double Size = 10;
            public bool NewParagraph;
        }

        /// <summary>
        /// Reads RTF into runs of text with one formatting each and paragraph breaks between them.
        /// Groups that hold no text (font and colour tables, pictures, "\*" destinations) are
        /// skipped; text that is not RTF is taken as plain text, one paragraph per line.
        /// </summary>
        private static List<RtfRun> ReadRtfRuns(string rtf)
        {
            List<RtfRun> runs = new List<RtfRun>();
            if (string.IsNullOrEmpty(rtf))
            {
                return runs;
            }
            // Input without the RTF header is split on LF after CRLF is normalized. "a\nb" gives
            // run "a", break, run "b", break.
            if (!rtf.TrimStart().StartsWith("{\\rtf"))
            {
                foreach (string line in rtf.Replace("\r\n", "\n").Split('\n'))
                {
                    runs.Add(new RtfRun { Text = line });
                    runs.Add(new RtfRun { NewParagraph = true });
                }
                return runs;
            }

            Stack<RtfRun> states = new Stack<RtfRun>();
            RtfRun state = new RtfRun();
            StringBuilder text = new StringBuilder();
            // skipDepth holds the brace depth of the group whose text is being dropped, or 0 when
            // nothing is skipped. depth counts the braces currently open.
            int skipDepth = 0;
            int depth = 0;

            // Emits the buffered text as a run with the current formatting. It is called before
            // every formatting change so that each run has one style. Text inside a skipped group
            // is discarded, but the buffer is cleared either way.
            void Flush()
            {
                if (text.Length > 0 && skipDepth == 0)
                {
                    runs.Add(new RtfRun { Text = text.ToString(), Bold = state.Bold, Italic = state.Italic, Underline = state.Underline, Size = state.Size });
                }
                text.Clear();
            }

            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{')
                {
                    Flush();
                    // A copy of the enclosing formatting is pushed. The matching '}' restores it,
                    // so \b inside {\b x} ends at the brace.
                    states.Push(new RtfRun { Bold = state.Bold, Italic = state.Italic, Underline = state.Underline, Size = state.Size });
                    depth++;
                }
                else if (c == '}')
                {
                    Flush();
                    // Skipping ends only at the closing brace of the group that started it. Nested
                    // groups inside a skipped group leave skipDepth unchanged.
                    if (skipDepth == depth)
                    {
                        skipDepth = 0;
                    }
                    depth--;
                    // The guard keeps unbalanced closing braces from popping an empty stack.
                    if (states.Count > 0)
                    {
                        state = states.Pop();
                    }
                }
                else if (c == '\\')
                {
                    i++;
                    // A backslash at the very end of the input stops parsing.
                    if (i >= rtf.Length) break;
                    char next = rtf[i];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        text.Append(next);
                    }
                    else if (next == '\'')
                    {
                        // "\'e9" reads the two hex digits as 0xE9 and appends that Latin-1 byte,
                        // which is é. The two digits are stepped over even when they fail to
                        // parse.
                        if (i + 2 < rtf.Length && int.TryParse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                        {
                            text.Append(Encoding.Latin1.GetString(new[] { (byte)code }));
                        }
                        i += 2;
                    }
                    else if (next == '*')
                    {
                        // "\*" marks its group as ignorable, so all text up to that group's
                        // closing brace is dropped.
                        if (skipDepth == 0) skipDepth = depth;
                    }
                    else if (char.IsLetter(next))
                    {
                        int start = i;
                        while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                        string word = rtf.Substring(start, i - start);
                        int numberStart = i;
                        // An optional minus sign and digits form the parameter. "\fs24" gives the
                        // word "fs" and the value 24.
                        if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) i++;
                        while (i < rtf.Length && char.IsDigit(rtf[i])) i++;
                        string number = rtf.Substring(numberStart, i - numberStart);
                        // A single space after a control word is its delimiter and is consumed.
                        // Any other character is stepped back onto, so the loop's i++ reads it as
                        // content.
                        if (i >= rtf.Length || rtf[i] != ' ') i--;
                        int.TryParse(number, out int value);
                        // A control word with no number, or with a nonzero one, switches the style
                        // on. "\b" means bold and "\b0" means not bold.
                        bool on = number == "" || value != 0;
                        switch (word)
                        {
                            case "fonttbl":
                            case "colortbl":
                            case "stylesheet":
                            case "info":
                            case "pict":
                                if (skipDepth == 0) skipDepth = depth;
                                break;
                            case "par":
                                Flush();
                                // A \par inside a skipped group adds no paragraph break.
                                if (skipDepth == 0) runs.Add(new RtfRun { NewParagraph = true });
                                break;
                            case "line":
                                text.Append('\n');
                                break;
                            case "tab":
                                text.Append('\t');
                                break;
                            case "b":
                                Flush(); state.Bold = on;
                                break;
                            case "i":
                                Flush(); state.Italic = on;
                                break;
                            case "ul":
                                Flush(); state.Underline = on;
                                break;
                            case "ulnone":
                                Flush(); state.Underline = false;
                                break;
                            case "fs":
                                // The \fs value is in half-points, so \fs24 sets 12 points.
                                Flush(); state.Size = value / 2.0;
                                break;
                            case "u":
                                text.Append((char)(value < 0 ? value + 65536 : value));
                                // The character that follows stands in for readers without
                                // Unicode and is skipped.
                                if (i + 1 < rtf.Length && rtf[i + 1] != '\\' && rtf[i + 1] != '{' && rtf[i + 1] != '}') i++;
                                break;
                        }
                    }
                }
                else if (c != '\r' && c != '\n')
                {
                    text.Append(c);
                }
            }
            // Flushes text left after the last control word, such as text with no closing brace.
            Flush();
            return runs;
        }
    }
}
