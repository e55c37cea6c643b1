/*
 * Builds a fixed-title electrical conductivity legend on the rainbow three-marking template. It
 * draws Low, Med and High labels and, when a colour map table is present, repaints the strip
 * column by column from that table. The constructor sets every string that drawing reads.
 */
using System;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	public class LegendType_ElectricalConductivity : LegendType
	{
		public LegendType_ElectricalConductivity(CreateLegendTypeArgs args)
				: base(args)
		{
			TransparencyApplied = true;
			LowString = "Low";
			MidString = "Med";
			UpperString = "High";
			TitleOfLegend = "Electrical Conductivity";
		}

		#region SkiaSharp

		public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
		{
			string resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-3MarkingsWhiteBorder.png";
			Assembly assembly = Assembly.GetExecutingAssembly();

			SKBitmap baseTemplate;
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			{

				baseTemplate = SKBitmap.Decode(stream);

				using (var legendPaint = new SKPaint())
				{
					LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, legendPaint);

					using (var titlePaint = new SKPaint())
					{
						LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, titlePaint);

						using (SKCanvas canvas = new SKCanvas(baseTemplate))
						{
							if (TitleOfLegend != null)
							{
								canvas.DrawText(
									TitleOfLegend,
									315, 120, titlePaint);
							}

							// Each label is drawn only when its string is non-null, so clearing
							// one leaves that mark blank.
							if (LowString != null)
							{
								canvas.DrawText(LowString, 128, 90, legendPaint);
							}
							if (MidString != null)
							{
								canvas.DrawText(MidString, 315, 90, legendPaint);

							}

							if (UpperString != null)
							{
								canvas.DrawText(UpperString, 503, 90, legendPaint);

							}

							// The strip spans x 129 to 502 (range 373) and y 35 to 66. Each column
							// maps to colour index floor((x - 129) / 373 * (count - 1)); with 5
							// colours, x 129 gives 0, x 315 gives floor(1.99) = 1, and x 502 gives
							// exactly 4, so the last colour appears only in the final column.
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

									var paint1 = ColorMapTable.GetSKPaintAtPosition(positionInCOlorTable);

									// Each x gets one vertical line from bottom to top in its
									// mapped colour, and these lines together form the gradient.
									canvas.DrawLine(p1, p2, paint1);
								}
							}
						}
					}
				}
			}

			return baseTemplate;
		}
		#endregion

	}
}
