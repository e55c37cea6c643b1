/*
 * Converts the per-point landform classes and flow attributes of a TopographyModellerData into a
 * Grid, normally one cell per input point, with the landform name passed to ExportLandForm
 * deciding what each cell holds. The grid takes the source extent, and then a single loop walks
 * l.points. In the branch that matches the landform string, it adds a GridPoint holding a class
 * code, an upslope value, a runoff value, a log volume or the grid's null value. Some branches
 * track the lowest and highest values written, in two locals shared across iterations. These
 * become the grid's ValueLow and ValueHigh, after a shift for the volume grid, before
 * UpdateValueLowAndValueHigh runs last.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.MessageBox;
using LandMapRLibrary;
using Microsoft.Extensions.Logging;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// Builds export grids from landform model output. Its only state is the two injected services,
    /// used just for the error and unknown-classification paths.
    /// </summary>
    [SRDITransient]
    public class TopographyModellerDataLandFormExport
    {
        /// <summary>
        /// Used only when a FAM Grid is requested with a zero threshold. The null-conditional call
        /// there means a null logger does not stop the exception that follows.
        /// </summary>
        private readonly ILogger<TopographyModellerDataLandFormExport> _logger;
        /// <summary>
        /// Used only to report a landform name that matches none of the branches.
        /// </summary>
        private readonly IMessageBoxWrapper _messageBoxWrapper;

        /// <summary>
        /// Stores the services as given, without null checks.
        /// </summary>
        public TopographyModellerDataLandFormExport(
            IMessageBoxWrapper messageBoxWrapper,
            ILogger<TopographyModellerDataLandFormExport> logger
            )
        {
            _messageBoxWrapper = messageBoxWrapper;
            _logger = logger;
        }

        /// <summary>
        /// Cell values for the "LM 4 Code" export. Invalid (0) is never written as a value, because
        /// those cells get the grid's null value instead.
        /// </summary>
        public enum Landforms4Code
        {
            Invalid = 0,
            UpperSlopes = 1,
            MidSlopes = 2,
            LowerSlopes = 3,
            Depression = 4
        }

        /// <summary>
        /// The landform string is compared with == against nine fixed names, so matching is exact
        /// and case-sensitive. minUpslopeAcceptable is read only by the "FAM Grid" branch, where
        /// the default 0 throws, so callers of that branch must pass a nonzero value.
        /// </summary>
        public Grid ExportLandForm(TopographyModellerData l, string landform, int minUpslopeAcceptable = 0)
        {
            // Extent and cell counts come straight from the source. ValueLow and ValueHigh start
            // as the elevation range but are always overwritten before the grid is returned.
            var g = new Grid
            {
                XCols = l.xCols,
                YRows = l.yRows,
                Xlo = l.Xlo,
                Xhi = l.Xhi,
                Ylo = l.Ylo,
                Yhi = l.Yhi,
                ValueLow = l.Zlo,
                ValueHigh = l.Zhi
            };
            // Cell width and height; each GridPoint receives half of them. Example: Xlo 0, Xhi
            // 100, xCols 10 gives dx 10 and a half-width of 5.
            double dx = (l.Xhi - l.Xlo) / l.xCols;
            double dz = (l.Yhi - l.Ylo) / l.yRows;
            // Set for every landform, including the ones that write continuous values.
            g.Units = "zone ID";
            // The list is attached to the grid before the loop, so every Add below goes through
            // g.Points into this list.
            var points = new List<GridPoint>();
            g.Points = points;
            // Sentinels: any written value replaces them on the first comparison. Branches that
            // never update them leave MaxValue and MinValue in place until they are copied to the
            // grid.
            double actualVlo = double.MaxValue;
            double actualVhi = double.MinValue;
            // The landform string is tested again for every point, and FileName is reassigned on
            // each pass with the same value.
            foreach (TopographyModellerPoint p in l.points)
            {
                if (landform == "LM 4 Code")
                {
                    var b = Landforms4Code.Invalid;
                    // Every known code falls into one of the four classes or NA. A null or
                    // unlisted MaxClass reaches default and throws at the first such point, so no
                    // grid is returned.
                    switch (p.MaxClass)
                    {
                        case "NA":
                            b = Landforms4Code.Invalid;
                            break;
                        case "LCR":
                        case "DSH":
                        case "UDE":
                            b = Landforms4Code.UpperSlopes;
                            break;
                        case "DBS":
                        case "BSL":
                        case "CBS":
                        case "TER":
                        case "SAD":
                        case "MDE":
                            b = Landforms4Code.MidSlopes;
                            break;
                        case "LSM":
                        case "TSL":
                        case "FSL":
                        case "FAN":
                            b = Landforms4Code.LowerSlopes;
                            break;
                        case "LLS":
                        case "DEP":
                            b = Landforms4Code.Depression;
                            break;
                        default:
                            throw new NotImplementedException("Unknown MaxClass value: " + p.MaxClass);
                    }

                    // NA cells become null cells rather than cells holding 0.
                    if (b == Landforms4Code.Invalid)
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                    else
                    {
                        // The enum's integer becomes the cell value. For example, MidSlopes writes
                        // 2.0.
                        float value = (int)b;
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            value,
                            value,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                } else if (landform == "LM Code")
                {
                    float value;
                    F_NAME parsedValue;
                    // Unlike the switch above, an unrecognised or null MaxClass does not throw
                    // here; it just yields a null cell.
                    if (Enum.TryParse<F_NAME>(p.MaxClass, out parsedValue))
                    {
                        // So the first F_NAME member is written as 1, the second as 2, and so on,
                        // leaving no cell with value 0.
                        value = (int)parsedValue+1; //Enum starts at zero.
                    }
                    else
                    {
                        value = g.NullValueFloat;
                    }
                    g.Points.Add(new GridPoint(p.easting, p.northing,
                        value,
                        value,
                        p.Column, p.Row,
                        dx / 2.0d,
                        dz / 2.0d));
                } else if (landform == "LM Features")
                {
                    // Only these three values are written in this branch, so the tracked range
                    // ends within 1 to 3 whenever at least one point matches.
                    const double vUpperSlopes = 1.0;
                    const double vMidSlopes = 2.0;
                    const double vLowerSlopes = 3.0;
            
                    g.FileName = "BRANELOR.grd";
                    // The three code lists below share no code, so at most one matches and each
                    // point yields exactly one GridPoint. Codes in none of them, such as NA, fall
                    // through to the null cell. The grouping differs from LM 4 Code: LCR, for
                    // example, is 1 there but 2 here.
                    bool didSomething = false;

                    //upper slopes
                    if (p.MaxClass == "CBS" |
                        p.MaxClass == "DEP" |
                        p.MaxClass == "FAN" |
                        p.MaxClass == "FSL" |
                        p.MaxClass == "LLS" |
                        p.MaxClass == "MDE" |
                        p.MaxClass == "SAD" |
                        p.MaxClass == "TSL" |
                        p.MaxClass == "TER" )
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vUpperSlopes,
                            vUpperSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        // Range tracking uses the same constant just written, so ValueLow and
                        // ValueHigh reflect only classified cells, never the null value.
                        if (vUpperSlopes < actualVlo)
                        {
                            actualVlo = vUpperSlopes;
                        }

                        if (vUpperSlopes > actualVhi)
                        {
                            actualVhi = vUpperSlopes;
                        }
                    }


                    //midslopes
                    if (p.MaxClass == "DBS" |
                        p.MaxClass == "BSL" |
                        p.MaxClass == "UDE" |
                        p.MaxClass == "LCR"  )
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vMidSlopes,
                            vMidSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (vMidSlopes < actualVlo)
                        {
                            actualVlo = vMidSlopes;
                        }

                        if (vMidSlopes > actualVhi)
                        {
                            actualVhi = vMidSlopes;
                        }
                    }

                    //lower slopes
                    if (p.MaxClass == "DSH" |
                        p.MaxClass == "LSM"  )
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vLowerSlopes,
                            vLowerSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (vLowerSlopes < actualVlo)
                        {
                            actualVlo = vLowerSlopes;
                        }

                        if (vLowerSlopes > actualVhi)
                        {
                            actualVhi = vLowerSlopes;
                        }
                    }

                    // Catches every code the three lists missed, so no point is dropped from the
                    // grid.
                    if (!didSomething)
                    { 
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }

                } else if (landform == "Saddle")
                {
                    // A one-class mask: SAD cells get 1 and every other code gets the null value.
                    // The range is not tracked, so the sentinels are what reach the grid.
                    const double vUpperSlopes = 1.0;
            
                    g.FileName = "SADDLE.grd";
                    bool didSomething = false;

                    if (p.MaxClass == "SAD")
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vUpperSlopes,
                            vUpperSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;
                    }

                    if (!didSomething)
                    { 
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }

                } else if (landform == "Terrace")
                {
                    const double vUpperSlopes = 1.0;
            
                    // Same mask pattern as Saddle, keyed on TER, again without range tracking.
                    g.FileName = "TERRACE.grd";
                    bool didSomething = false;

                    if (p.MaxClass == "TER")
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vUpperSlopes,
                            vUpperSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;
                    }

                    if (!didSomething)
                    { 
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                }
                else if (landform == "FAM Grid")
                {
                    g.FileName = "LMFAM.grd";
                    // The check runs inside the loop, so an empty point list returns a grid
                    // without throwing. Only 0 is rejected, so a negative threshold passes and
                    // keeps every point.
                    if (minUpslopeAcceptable == 0)
                    {
                        const string msg = "SWAT MAPS ERROR: ExportLandForm: For a FAM grid, The Minimum Acceptable upslope must be > 0.";
                        _logger?.LogError(msg);
                        throw new System.Exception(msg);
                    }

                    bool didSomething = false;

                    // The comparison is inclusive. With a threshold of 5, an Upslope of 5 is
                    // written and 4 becomes a null cell.
                    if (p.Upslope >= minUpslopeAcceptable)
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            p.Upslope,
                            p.Upslope,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (p.Upslope < actualVlo)
                        {
                            actualVlo = p.Upslope;
                        }

                        if (p.Upslope > actualVhi)
                        {
                            actualVhi = p.Upslope;
                        }
                    }

                    if (!didSomething)
                    { 
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                }
                else if (landform == "Runoff Grid")
                {
                    g.FileName = "LMRO.grd";

                    bool didSomething = false;

                    // Only an exact 0.0 becomes a null cell. Negative runoff values are kept and
                    // can become the grid's low.
                    if (p.Mm2Fl != 0.0)
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            p.Mm2Fl,
                            p.Mm2Fl,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (p.Mm2Fl < actualVlo)
                        {
                            actualVlo = p.Mm2Fl;
                        }

                        if (p.Mm2Fl > actualVhi)
                        {
                            actualVhi = p.Mm2Fl;
                        }
                    }

                    if (!didSomething)
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                }
                else if (landform == "Volumetric Depression Grid")
                {
                    g.FileName = "LMVD.grd";

                    bool didSomething = false;

                    // Zero volume is skipped here because Math.Log(0) is negative infinity.
                    if (p.Vol2Fl != 0.0)
                    {
                        // Natural logarithm: a volume of 10 gives about 2.303, and 0.1 gives about
                        // -2.303. A negative volume gives NaN, and because comparisons with NaN
                        // are false, it leaves the tracked range unchanged.
                        double newVal = Math.Log(p.Vol2Fl);
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            newVal,
                            newVal,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (newVal < actualVlo)
                        {
                            actualVlo = newVal;
                        }

                        if (newVal > actualVhi)
                        {
                            actualVhi = newVal;
                        }
                    }

                    if (!didSomething)
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                }
                else if (landform == "LM2 Features")
                {
                    const double vUpperSlopes = 1.0;
                    const double vMidSlopes = 2.0;
                    const double vLowerSlopes = 3.0;
            
                    g.FileName = "BRANELOR2.grd";
                    bool didSomething = false;

                    // Compared with LM Features, TER moves from the value-1 list into this value-2
                    // list, and every other code keeps the same cell value. The lists still share
                    // no code, so each point yields one cell.
                    if (p.MaxClass == "DBS" |
                        p.MaxClass == "BSL" |
                        p.MaxClass == "UDE" |
                        p.MaxClass == "LCR"    |
                        p.MaxClass == "TER")
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vMidSlopes,
                            vMidSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (vUpperSlopes < actualVlo)
                        {
                            actualVlo = vUpperSlopes;
                        }

                        if (vUpperSlopes > actualVhi)
                        {
                            actualVhi = vUpperSlopes;
                        }
                    }


                    if (p.MaxClass == "DSH" |
                        p.MaxClass == "LSM" )
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vLowerSlopes,
                            vLowerSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (vMidSlopes < actualVlo)
                        {
                            actualVlo = vMidSlopes;
                        }

                        if (vMidSlopes > actualVhi)
                        {
                            actualVhi = vMidSlopes;
                        }
                    }

                    if (p.MaxClass == "CBS" |
                        p.MaxClass == "DEP" |
                        p.MaxClass == "FAN" |
                        p.MaxClass == "FSL" |
                        p.MaxClass == "LLS" |
                        p.MaxClass == "MDE" |
                        p.MaxClass == "SAD" |
                        p.MaxClass == "TSL"  )
                    {
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            vUpperSlopes,
                            vUpperSlopes,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                        didSomething = true;

                        if (vLowerSlopes < actualVlo)
                        {
                            actualVlo = vLowerSlopes;
                        }

                        if (vLowerSlopes > actualVhi)
                        {
                            actualVhi = vLowerSlopes;
                        }
                    }

                    // As in the other mask branches, unmatched codes become null cells rather than
                    // being dropped.
                    if (!didSomething)
                    { 
                        g.Points.Add(new GridPoint(p.easting, p.northing,
                            g.NullValueFloat,
                            g.NullValueFloat,
                            p.Column, p.Row,
                            dx / 2.0d,
                            dz / 2.0d));
                    }
                } else
                {
                    // Shown once per point, and no cell is added. With many points the message
                    // repeats, and the returned grid has no points.
                    _messageBoxWrapper.Show("Passed a classification that I've not programmed yet: " + landform);
                }
            }

            // Shifts every value, null cells included, so that the lowest log volume becomes 0.
            // With a low of -2.3, all values rise by 2.3 and the low becomes 0. With a low of 1.5
            // the values fall by 1.5, so the low also becomes 0. When no cell had a volume,
            // actualVlo is still double.MaxValue and that is subtracted from every point.
            if (landform == "Volumetric Depression Grid")
            {
                // A low of exactly 0 needs no shift, so the adjustment stays 0.
                double adjustValue = 0.0;
                if (actualVlo != 0.0)
                {
                    adjustValue = -1.0 * actualVlo;
                }

                foreach (GridPoint gp in g.Points)
                {
                    // Applied to every point in the list, not only to cells that held a volume.
                    gp.Value += adjustValue;
                }

                // Keeps the stored range consistent with the shifted values, so the low ends at 0
                // and the high equals the original spread.
                actualVlo += adjustValue;
                actualVhi += adjustValue;
            }

            // For LM 4 Code, LM Code, Saddle and Terrace these are still the sentinels, because
            // those branches never update them.
            g.ValueLow = actualVlo;
            g.ValueHigh = actualVhi;
            // Runs after the tracked range has been assigned, so any values it sets take the place
            // of the ones written just above.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(g);
            return g;
        }
    }
}
