/*
 * Supplies a fixed set of ten yield bands: below 70, then 10-unit steps from 70 to 150, then 150
 * and above. Each band's upper limit equals the next band's lower limit, so the bands leave no
 * gaps. With the half-open lookup, a value of exactly 80 falls in the 80-90 band. Colours are
 * stored as decimal integer text, the form the theme-range colour mapper parses. IgnoreZeros is
 * false in every band.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.MultiYearYieldMap
{
    public class MultiYearYieldMapGridThematicRanges
    {
        /// <summary>
        /// Builds a new instance on every call, so callers may change the returned bands without
        /// affecting later calls.
        /// </summary>
        public static GridThematicRange GetGridThematicRange()
        {
            var gridThematicRange = new GridThematicRange
            {
                Ranges = new List<ThemeRange>
                {
                    new()
                    {
                        // The outer limits use float.MinValue and float.MaxValue rather than the
                        // double extremes the calculators set. Converted to double, they bound the
                        // end bands, which together with the inner bands cover every value a float
                        // can hold.
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = float.MinValue,
                            MaximumValue = 70,
                            IgnoreZeros = false
                        },
                        ThemeColor = "153"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 70,
                            MaximumValue = 80,
                            IgnoreZeros = false
                        },
                        ThemeColor = "217"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 80,
                            MaximumValue = 90,
                            IgnoreZeros = false
                        },
                        ThemeColor = "11263"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 90,
                            MaximumValue = 100,
                            IgnoreZeros = false
                        },
                        ThemeColor = "38399"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 100,
                            MaximumValue = 110,
                            IgnoreZeros = false
                        },
                        ThemeColor = "65535"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 110,
                            MaximumValue = 120,
                            IgnoreZeros = false
                        },
                        ThemeColor = "51830"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 120,
                            MaximumValue = 130,
                            IgnoreZeros = false
                        },
                        ThemeColor = "35596"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 130,
                            MaximumValue = 140,
                            IgnoreZeros = false
                        },
                        ThemeColor = "4097299"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 140,
                            MaximumValue = 150,
                            IgnoreZeros = false
                        },
                        ThemeColor = "8421440"
                    },
                    new()
                    {
                        RangeStats = new ThemeRangeStats
                        {
                            MinimumValue = 150,
                            MaximumValue = float.MaxValue,
                            IgnoreZeros = false
                        },
                        ThemeColor = "13066783"
                    }
                }
            };

            // The limits are already set, so this set needs no bucket limits calculator. Passing
            // it through the Manual type would leave the limits as they are.
            return gridThematicRange;
        }
    }
}
