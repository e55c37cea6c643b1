/*
 * Draws a rainbow legend with eleven numeric markings on an embedded template: the title, the
 * values 0 to 100 in steps of 10 set by the constructor, and an optional colour gradient across
 * the strip. Each value is rounded to a digit count derived from the raster's Zlo and Zhi, and the
 * gradient uses the same column-to-colour mapping as the electrical conductivity legend. The
 * constructor must set the title and values before drawing reads them.
 */
using System.IO;
using System.Reflection;
using SkiaSharp;
using System;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	/// <summary>
	/// Replaces pictures that previously had to be manually defined
	/// </summary>
	public class LegendType_ElevenMarkingsRainbow : LegendType
	{
		public LegendType_ElevenMarkingsRainbow(CreateLegendTypeArgs args)
		: base(args)
		{
			// The values are fixed percentages that do not depend on the raster; only the rounding
			// precision does.
			SetStandardLegendTitle(args);
			MinValue = 0;
			Value10 = 10;
			Value20 = 20;
			Value30 = 30;
			Value40 = 40;
			MidValue = 50;
			Value60 = 60;
			Value70 = 70;
			Value80 = 80;
			Value90 = 90;
			UpperValue = 100;
			TransparencyApplied = true;
		}

		public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
		{
			string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-11Markings-Perfect.png";

			Assembly assembly = Assembly.GetExecutingAssembly();
			SKBitmap baseTemplate;

			//Round digits
			int RoundDigits;

			// Math.Round needs 0 to 15 digits. The labels here are whole numbers, so rounding at
			// any valid precision leaves them unchanged; for example, 50 prints as "50".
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
							// The title is drawn without a null check, so it depends on
							// SetStandardLegendTitle having set it.
							canvas.DrawText(
								TitleOfLegend,
								315, 120, titlePaint);


							// The eleven x positions run 128, 166, 203 and so on to 503, with gaps
							// alternating 38 and 37 px; this averages 37.5 px, covering 375 px in
							// ten steps. The middle value sits at 316 rather than 315.
							canvas.DrawText(
								Math.Round(MinValue, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								128, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value10, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								166, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value20, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								203, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value30, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								241, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value40, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								278, 90, legendPaint);

							canvas.DrawText(
								Math.Round(MidValue, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								316, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value60, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								353, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value70, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								391, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value80, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								428, 90, legendPaint);

							canvas.DrawText(
								Math.Round(Value90, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								466, 90, legendPaint);

							canvas.DrawText(
								Math.Round(UpperValue, RoundDigits, MidpointRounding.ToEven).ToString(System.Globalization.CultureInfo.InvariantCulture),
								503, 90, legendPaint);

							// This uses the same mapping as the three-marking rainbow legend,
							// floor((x - 129) / 373 * (count - 1)). With 11 colours, x 129 gives
							// 0, x 316 gives floor(5.01) = 5, and x 502 gives 10.
							if (ColorMapTable != null)
							{
								//"By hardcoding values the legend is drawn across the blank middle of the template so don't have to generate a new image for each legend variation"
								int top = 35;
								int bottom = 66;
								int left = 129;
								int right = 502;
								int range = right - left;

								for (int xPos = left; xPos <= right; xPos++)
								{
									int positionInCOlorTable = Convert.ToInt32(
										Math.Floor((xPos - (double)left) / range * (ColorMapTable.Colors.Count - 1)));

									var p1 = new SKPoint();
									var p2 = new SKPoint();

									p1.X = xPos;
									p1.Y = bottom;

									p2.X = xPos;
									p2.Y = top;

									// One paint is fetched per column from the table, using the
									// index computed above.
									var paint1 = ColorMapTable.GetSKPaintAtPosition(positionInCOlorTable);

									canvas.DrawLine(p1, p2, paint1);
								}
							}
						}
					}
				}
			}

			// The returned bitmap is the decoded template with all text and gradient lines drawn
			// onto it.
			return baseTemplate;
		}
	}
}
