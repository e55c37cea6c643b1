/*
 * Word-wraps text for SkiaSharp drawing. Each newline-separated paragraph is split on spaces and
 * packed greedily into lines no wider than maxWidth, measured with the paint. All lines from all
 * paragraphs come back in one flat array, each with its measured width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;

namespace CropRecordsPCL.Helper
{
    public static class SkiaSharp_Helper
    {
        public static SplitLine[] SplitLines(string text, SKPaint paint, float maxWidth)
        {
            var spaceWidth = paint.MeasureText(" ");
            return text.Split(new[] { '\n' }).SelectMany(line =>
            {
                var lines = new List<SplitLine>();
                var words = line.Split(new[] { " " }, StringSplitOptions.None);
                var builder = new StringBuilder();
                var width = 0f;

                foreach (var word in words)
                {
                    // measure the word and pad a space after it
                    var currentWordWidth = paint.MeasureText(word);
                    // Each word is kept with a trailing space, and its width includes that space,
                    // so every line's Value ends in a space and its Width counts it.
                    var currentWordTotalWidth = currentWordWidth + spaceWidth;
                    var sz = word + " ";

                    // if this word would make the line too wide
                    if (width + currentWordWidth > maxWidth)
                    {
                        // finalize the line, start the next
                        lines.Add(new SplitLine { Value = builder.ToString(), Width = width });
                        // A word wider than maxWidth still gets a line to itself; if the first
                        // word overflows, an empty line of width 0 is emitted before it.
                        builder = new StringBuilder(sz);
                        width = currentWordTotalWidth;
                    }
                    else
                    {
                        builder.Append(sz);
                        width += currentWordTotalWidth;
                    }
                }

                // add the last piece
                lines.Add(new SplitLine { Value = builder.ToString(), Width = width });

                return lines.ToArray();
            }).ToArray();
        }
    }

    public class SplitLine
    {
        public string Value { get; set; }
        public float Width { get; set; }
    }
}
