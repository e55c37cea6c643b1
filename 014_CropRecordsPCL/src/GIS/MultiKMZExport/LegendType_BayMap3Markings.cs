/*
 * Draws a ten-zone legend by decoding an embedded PNG template and writing the standard title, the
 * numbers 1 to 10 along the zone strip, and "High Biomass" and "Low Biomass" captions at the top
 * corners. The constructor sets the title and passes this instance to the shared manager before
 * any drawing, and drawing reads only the title from that state.
 */
using System.IO;
using System.Reflection;
using LandMapRLibrary;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	public class LegendType_BayMap3Markings : LegendType
	{
		public LegendType_BayMap3Markings(CreateLegendTypeArgs args)
				: base(args)
		{
			SetStandardLegendTitle(args);
			LegendType_Manager.SetLegendMaxMin(this, args);
		}

		public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
		{
			string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_NDVI_ZoneWhiteBorder.png";
			SKBitmap baseTemplate;
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				baseTemplate = SKBitmap.Decode(stream);
				using (var zonePaint = new SKPaint())
				{
					// Four paints are nested so each is disposed when drawing ends; one draws the
					// digits, and the two caption paints differ only in text alignment.
					LegendCreator.CreateDefaultZoneFont(legendStyle.TextColor, zonePaint);
					using (var highLowPaint = new SKPaint())
					{
						LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, highLowPaint);
						// Left alignment anchors "High Biomass" so it starts at x 128, the left
						// end of the strip.
						highLowPaint.TextAlign = SKTextAlign.Left;
						highLowPaint.StrokeCap = SKStrokeCap.Square;
						using (var highLowPaint2 = new SKPaint())
						{

							LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, highLowPaint2);
							// Right alignment makes "Low Biomass" end at x 503, so the text
							// extends leftward from the right edge.
							highLowPaint2.TextAlign = SKTextAlign.Right;
							highLowPaint2.StrokeCap = SKStrokeCap.Square;
							using (var titlePaint = new SKPaint())
							{
								LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, titlePaint);

								//https://developer.xamarin.com/guides/xamarin-forms/advanced/skiasharp/graphics/text/
								using (SKCanvas canvas = new SKCanvas(baseTemplate))
								{
									if (TitleOfLegend != null)
									{
										canvas.DrawText(
											TitleOfLegend,
											315, 120, titlePaint);
									}
									// i runs from 1 to 10, and each digit's x is 141 + (i - 1) *
									// 37 + 16: zone 1 at 157, zone 2 at 194, zone 10 at 490, which
									// spaces the digits 37 px apart.
									for (int i = 1; i < 10 + 1; i++)
									{
										canvas.DrawText(
											i.ToString(),
											141 + ((i - 1) * 37) + 16, 75, zonePaint);
									}
									// y 20 places the captions above the digits at y 75 and the
									// title at y 120.
									var top = 20;
									canvas.DrawText("High Biomass", 128, top, highLowPaint);
									canvas.DrawText("Low Biomass", 503, top, highLowPaint2);
								}
							}
						}
					}
				}
			}

			return baseTemplate;

		}
	}
}
