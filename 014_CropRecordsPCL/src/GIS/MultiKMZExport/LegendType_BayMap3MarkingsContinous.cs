/*
 * Draws numeric labels on the same three-marking template used by the bay map: the title, then
 * MinValue, MidValue and UpperValue at the left, middle and right marks. The constructor passes
 * this instance to the shared manager before drawing reads those values. All three numbers are
 * rounded to a precision derived from the raster's Zlo and Zhi.
 */
using System;
using System.IO;
using System.Reflection;
using LandMapRLibrary;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	public class LegendType_BayMap3MarkingsContinous : LegendType 
	{
		public LegendType_BayMap3MarkingsContinous(CreateLegendTypeArgs args)
				: base(args)
		{
			SetStandardLegendTitle(args);
			LegendType_Manager.SetLegendMaxMin(this, args);
		}

		#region SkiaSharp

		public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
		{
			string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateBayMap-3MarkingsWhiteBorder.png";
			Assembly assembly = Assembly.GetExecutingAssembly();
			SKBitmap baseTemplate;

			//Round digits
			int RoundDigits;
			
			// The digit count comes from the grid's low and high Z values, so all three labels
			// share one precision; Math.Round accepts only 0 to 15 digits.
			RoundDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);

			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			{
			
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
					canvas.DrawText(TitleOfLegend, 315, 120, titlePaint);
						}
				// ToEven sends exact ties to the even neighbour (2.5 rounds to 2 and 3.5 rounds to
				// 4 at zero digits), and InvariantCulture keeps a dot as the decimal separator on
				// any device locale.
				canvas.DrawText(Math.Round(MinValue, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture), 128, 90, legendPaint);
				canvas.DrawText(Math.Round(MidValue, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture), 315, 90, legendPaint);
				canvas.DrawText(Math.Round(UpperValue, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture), 503, 90, legendPaint);
				}
	}
				}
				
					}

			// The returned bitmap is the decoded template with the text drawn onto it.
			return baseTemplate;
			#endregion
			
		}
	}
}
