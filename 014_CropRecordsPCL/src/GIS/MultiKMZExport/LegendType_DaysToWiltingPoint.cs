/*
 * Reuses the three-annotation colour-scheme legend with the key "D2W" and overrides the title rule
 * so titles carry units.
 */
using System;
using LandMapRLibrary;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
	public class LegendType_DaysToWiltingPoint : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
	{
		public LegendType_DaysToWiltingPoint(CreateLegendTypeArgs args)
			: base(
				  UpdateArgsLegendTitle(args, "D2W"),
				  "D2W", true)
		{
		}
		/// <summary>
		/// Blank units give "D2W". Otherwise "-days" is removed from the base filename and the
		/// printed units are appended in brackets, so "soil-days" becomes "soil (" +
		/// PrintUnits(units) + ")".
		/// </summary>
		public override void SetStandardLegendTitle(CreateLegendTypeArgs args)
		{
			if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
			{
				TitleOfLegend = "D2W";
			}
			else
			{
				if (string.IsNullOrWhiteSpace(args.BaseFilename))
				{
					TitleOfLegend = "D2W (" + PrintUnits(args.RasterFileSet.units) + ")";
				}
				else
				{
					TitleOfLegend = args.BaseFilename.Replace("-days", "") + " (" + PrintUnits(args.RasterFileSet.units) + ")";
				}
			}
		}
	}
}
