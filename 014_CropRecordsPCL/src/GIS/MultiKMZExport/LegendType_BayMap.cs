/*
 * Builds a three-label legend image by decoding an embedded PNG template and writing a title and
 * the words Low, Med and High onto it with SkiaSharp. The constructor chooses the title and label
 * strings, and CreateLegendUsingSkiaSharp later reads those properties to draw them.
 */
using SkiaSharp;
using System.IO;
using System.Reflection;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	public class LegendType_BayMap : LegendType
	{
		public LegendType_BayMap(CreateLegendTypeArgs args,
			bool useStandardLegendTitleFormatting = false)
			: base(args)
		{
			// With the flag set, the base type's shared title rule is used. Otherwise the title is
			// "NDVI" when either the units or the base filename is blank, and the base filename
			// only when both are present; for example, units "kg" with an empty BaseFilename gives
			// "NDVI".
			if (useStandardLegendTitleFormatting)
			{
				SetStandardLegendTitle(args);
			}
			else
			{
				if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
				{
					TitleOfLegend = "NDVI";
				}
				else if (string.IsNullOrWhiteSpace(args.BaseFilename))
				{
					TitleOfLegend = "NDVI";
				}
				else
				{
					TitleOfLegend = args.BaseFilename;
				}
			}
			// These words are drawn verbatim in place of numeric values at the left, middle and
			// right marks.
			LowString = "Low";
			MidString = "Med";
			UpperString = "High";
			TransparencyApplied = true;
		}

		public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
		{
			// The name must match the embedded resource's namespace-qualified path exactly, or no
			// stream is found.
			string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateBayMap-3MarkingsWhiteBorder.png";
			SKBitmap baseTemplate;
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				// The canvas below draws straight into this decoded bitmap, so the text ends up in
				// the returned image and the stream is no longer needed once decoding is done.
				baseTemplate = SKBitmap.Decode(stream);
				using (var legendPaint = new SKPaint())
				{
					LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, legendPaint);

					using (var titlePaint = new SKPaint())
					{
						LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, titlePaint);

						//https://developer.xamarin.com/guides/xamarin-forms/advanced/skiasharp/graphics/text/
						using (SKCanvas canvas = new SKCanvas(baseTemplate))
						{
							if (TitleOfLegend != null)
							{
								// The title shares x 315 with the middle label and sits at y 120,
								// below the labels at y 90; 128 and 503 are the template's outer
								// marks.
								canvas.DrawText(TitleOfLegend, 315, 120, titlePaint);
							}
							canvas.DrawText(LowString, 128, 90, legendPaint);
							canvas.DrawText(MidString, 315, 90, legendPaint);
							canvas.DrawText(UpperString, 503, 90, legendPaint);
						}
					}
				}
			}
			return baseTemplate;
		}
	}
}
