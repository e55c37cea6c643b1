/*
 * Defines the abstract base for legend kinds that DrawCanvasText and the LegendCreator entry
 * points read. It holds the value marks (min, quarters, mid, tenths), the title, the supplementary
 * text and the colour map. The constructor stores only the supplementary text and the colour map
 * from the args. Subclasses fill the values, call SetStandardLegendTitle and override
 * CreateLegendUsingSkiaSharp to draw the bitmap.
 */
using System;
using CropRecordsPCL.GIS.SurferGrid;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public abstract class LegendType
    {
        //条件 Properties
        public bool TransparencyApplied { get; set; } = false;

        // Grid Properties
        public double MinValue { get; set; }

        public double MinMidValue { get; set; }

        public double MidValue { get; set; }

        public double MidUpperValue { get; set; }

        public double UpperValue { get; set; }

        public string LowString { get; set; }

        public string MidString { get; set; }

        public string UpperString { get; set; }

        public double Value10 { get; set; }
        public double Value20 { get; set; }
        public double Value30 { get; set; }
        public double Value40 { get; set; }
        public double Value60 { get; set; }
        public double Value70 { get; set; }
        public double Value80 { get; set; }
        public double Value90 { get; set; }
        public string TitleOfLegend { get; set; }
        public string MapSupplementaryText { get; set; } = "";
        /// <summary>
        /// DrawCanvasText adds extra labels only for 5 or 11 markings. Other values draw just the
        /// minimum, mid and upper labels.
        /// </summary>
        public long NumberOfMarkings { get; set; } = 3; //default value

        public ColorMapTable ColorMapTable { get; set; }
        public GridColorRange GridColorRange { get; set; }

        #region constructors

        public LegendType(CreateLegendTypeArgs args)
        {
            //条件 Properties
            MapSupplementaryText = args.MapSupplementaryText;

            // An Unknown colour map leaves ColorMapTable null, so code reading it must handle
            // null.
            ColorMapTable = args.LegendSettings.ColorMap != GridColorMapTypes.Unknown
                ? new ColorMapTable(args.LegendSettings.ColorMap)
                : null;
        }

        #endregion


        public string PrintUnits(string units)
        {
            // Trims the units and shows "percent" as "%". The match is exact and case-sensitive.
            return units.Trim() == "percent" ? "%" : units.Trim();
        }

        public virtual void SetStandardLegendTitle(CreateLegendTypeArgs args)
        {
            var units = PrintUnits(args.RasterFileSet.units);
            // Falls back to the base file name when no title is given. Examples: "Yield" with
            // "percent" gives "Yield (%)", no title with "ft" gives "Grid (ft)", and neither gives
            // "Grid".
            var title = string.IsNullOrWhiteSpace(args.LegendTitle) ? args.BaseFilename : args.LegendTitle;

            if (!string.IsNullOrWhiteSpace(title) && string.IsNullOrWhiteSpace(units))
            {
                TitleOfLegend = title;
                return;
            }

            if (!string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(units))
            {
                TitleOfLegend = title + " (" + units + ")";
                return;
            }

            if (string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(units))
            {
                TitleOfLegend = "Grid (" + units + ")";
                return; 
            }

            if (string.IsNullOrWhiteSpace(title) && string.IsNullOrWhiteSpace(units))
            {
                TitleOfLegend = "Grid";
            }
        }
        
        public virtual SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
        {
            return null;
        }

        /// <summary>
        /// Changes the caller's args object and returns the same instance. This lets a constructor
        /// chain override the title inside base(...), but the change stays on the shared object
        /// afterwards.
        /// </summary>
        public static CreateLegendTypeArgs UpdateArgsLegendTitle(CreateLegendTypeArgs args, string legendTitle)
        {
            args.LegendTitle = legendTitle;
            return args;
        }


    }

    /// <summary>
    /// Forces the title to "Available Water" before the base constructor runs. The remaining
    /// arguments are passed to the base type as they are.
    /// </summary>
    public class LegendType_AvailableWater : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
    {
        public LegendType_AvailableWater(CreateLegendTypeArgs args) : base(UpdateArgsLegendTitle(args, "Available Water"), "", true)
        {

        }
    }

    public class LegendType_AvailableWaterTotal : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
    {
        public LegendType_AvailableWaterTotal(CreateLegendTypeArgs args) : base(UpdateArgsLegendTitle(args, "Available Water Total"), "Available Water Total", true)
        {
            
        }
    }
}
