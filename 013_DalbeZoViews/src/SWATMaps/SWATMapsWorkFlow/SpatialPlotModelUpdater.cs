/*
 * Builds OxyPlot scatter models of a field's points plotted by longitude and latitude.
 * GetTempSpatialPlot shows a placeholder cloud from Generate before any field is loaded.
 * UpdateSpatialPlotModel walks masterPoints once and writes a tooltip text for each point. It
 * sorts each point into marker series by its two validity flags and by whether the driver gave a
 * border offset, and a run counter tags the first points of each bordered run as start and pause
 * markers. In the same pass it gathers the distinct border offsets in effect, preferring an
 * override when one is set. StringifyBorderOffsets turns these into the report string returned
 * with the model.
 */
using System.Windows;
using System.Windows.Media;
using CropRecordsPCL.LorbeBex;
using OxyPlot;
using OxyPlot.Series;
using Axis = OxyPlot.Axes.Axis;
using LinearAxis = OxyPlot.Axes.LinearAxis;
using AxisPosition = OxyPlot.Axes.AxisPosition;
using Point = System.Windows.Point;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

public class SpatialPlotModelUpdater
{
    /// <summary>
    /// Each call returns a new model. The 20000 points come from Generate with its default 1 by 1
    /// box and fixed seed, so the placeholder looks the same every time.
    /// </summary>
    public static PlotModel GetTempSpatialPlot(string modelTipText)
    {
        List<CustomSpatialDataPoint> allSpatialDataPoints = new List<CustomSpatialDataPoint>();

        PlotModel mod_SpatialPlotModel = new PlotModel()
        {
            Title = "Field Representation",
            Subtitle = "(Latitude/Longitude)",
            TitleToolTip = modelTipText
        };


        mod_SpatialPlotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = "Longitude" });
        mod_SpatialPlotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Title = "Latitude" }); ;

        // A zero stroke thickness hides the connecting lines, leaving only markers, so the line
        // series acts as a scatter plot. In the tracker text, {Metadata} is read from the property
        // of that name on each item.
        LineSeries dataSeries = new LineSeries()
        {
            StrokeThickness = 0,
            MarkerSize = 3,
            MarkerStroke = OxyColorPalette.OxyBlue,
            MarkerType = MarkerType.Plus,
            ItemsSource = allSpatialDataPoints,
            TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
        };

        // The list bound as ItemsSource is filled after the series is built; the series holds the
        // list reference, so the points still show. Negating Y flips the generated shape
        // vertically.
        foreach (Point x in Generate(20000))
        {
            allSpatialDataPoints.Add(new CustomSpatialDataPoint(x.X, -x.Y, "Please load a field"));
        }

        mod_SpatialPlotModel.Series.Add(dataSeries);

        return mod_SpatialPlotModel;
    }

    public static List<Point> Generate(int n = 1000, double width = 1, double height = 1)
    {
        // Define probabilities, pr, for each transformation
        var pr = new[] { 0.85, 0.92, 0.99, 1.0 };

        // Transformation matrices
        var tr0 = new MatrixTransform(new Matrix(0.85, -0.04, 0.04, 0.85, 0, 1.6));
        var tr1 = new MatrixTransform(new Matrix(0.2, 0.23, -0.26, 0.22, 0, 1.6));
        var tr2 = new MatrixTransform(new Matrix(-0.15, 0.26, 0.28, 0.24, 0, 0.44));
        var tr3 = new MatrixTransform(new Matrix(0, 0, 0, 0.16, 0, 0));

        // The fixed seed makes the random sequence repeat, so the same n always yields the same
        // points.
        var r = new Random(17);
        // Each step transforms the previous point, so the state carries across iterations.
        var point = new Point(0.5, 0.5);
        var points = new List<Point>();

        // With WPF's Matrix, this maps x to x·width/6 + width/2 and y to height − y·height/10.1.
        // With the defaults, a point at (0, 0) lands at (0.5, 1). Only the stored copy is mapped;
        // the unmapped point feeds the next step.
        var trBefore = new MatrixTransform(new Matrix(width / 6, 0, 0, -height / 10.1, width / 2, height));
        for (var i = 0; i < n; i++)
        {
            // The pr values are cumulative thresholds. A draw below 0.85 picks tr0 (85%), 0.85 to
            // 0.92 picks tr1 (7%), 0.92 to 0.99 picks tr2 (7%), and the rest picks tr3 (1%).
            var x = r.NextDouble();
            if (x < pr[0])
                point = tr0.Transform(point);
            else if (x < pr[1])
                point = tr1.Transform(point);
            else if (x < pr[2])
                point = tr2.Transform(point);
            else
                point = tr3.Transform(point);

            points.Add(trBefore.Transform(point));
        }

        return points;
    }

    /// <summary>
    /// Returns a new model together with the offset report string. masterPoints is only read, and
    /// its order matters because the start/pause tagging depends on runs of consecutive points.
    /// </summary>
    public static (PlotModel, string) UpdateSpatialPlotModel(string Title, string Subtitle, string xTitle, string yTitle, string valuesOfPoints, string source, List<LorbebexFieldPoint> masterPoints)
    {
        List<CustomSpatialDataPoint> allSpatialDataPoints = new List<CustomSpatialDataPoint>();
        List<CustomSpatialDataPoint> onlyEC05SpatialDataPoints = new List<CustomSpatialDataPoint>();
        List<CustomSpatialDataPoint>
            OnlyEC10SpatialDataPointsWhereTheFirst5PointsHaveBeenSkippedBecauseOfCalibrationShots =
                new List<CustomSpatialDataPoint>();

        List<CustomSpatialDataPoint> BothEC05AndEC10SpatialDataPointsWhereTheFirst5Points_WERE_SKIPPED_FOR_EC10_BecauseOfCalibrationShots =
            new List<CustomSpatialDataPoint>();

        List<CustomSpatialDataPoint> StartPoints = new();
        List<CustomSpatialDataPoint> PausePoints = new();

        PlotModel mod_SpatialPlotModel = new PlotModel()
        {
            Title = Title,
            Subtitle = Subtitle
        };

        mod_SpatialPlotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = xTitle });
        mod_SpatialPlotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Title = yTitle });

        allSpatialDataPoints.Clear();
        onlyEC05SpatialDataPoints.Clear();
        OnlyEC10SpatialDataPointsWhereTheFirst5PointsHaveBeenSkippedBecauseOfCalibrationShots.Clear();
        BothEC05AndEC10SpatialDataPointsWhereTheFirst5Points_WERE_SKIPPED_FOR_EC10_BecauseOfCalibrationShots.Clear();
        StartPoints.Clear();
        PausePoints.Clear();

        List<double>
            FoundUniqueOffsetsForTimeOfReport = new List<double>(); // Keeps track of all UNIQUE border offsets that have been processed in the list in case we need to throw a warning...
        List<double>
            FoundUniqueOriginalOffsetsForTimeOfReport = new List<double>(); // Keeps track of all UNIQUE border offsets that have been processed in the list in case we need to throw a warning...

        // Counts the consecutive EC10-valid points with a driver offset since the last EC10-valid
        // point without one. It starts at 0, so the first run in the list is tagged as well.
        int EC10RowsProcessed = 0;

        for (int i = 0; i < masterPoints.Count; i++)
        {
            // The tooltip text is built once per point and shared by every series the point lands
            // in.
            string thisPointsDetails = masterPoints[i].farmName + " - " + masterPoints[i].fieldName;
            if (!string.IsNullOrWhiteSpace(masterPoints[i].landLocation))
            {
                thisPointsDetails += "\nLand Location: " + masterPoints[i].landLocation;
            }

            thisPointsDetails += "\n" + valuesOfPoints + ": ";

            // Only "EC" and "RTK" are handled, compared exactly and case-sensitively. Any other
            // source leaves the text ending at the label and colon. The K specifier appends the
            // time zone information of the DateTime.
            if (source == "EC")
            {
                thisPointsDetails += string.Format("{0:0.00}", masterPoints[i].ec05) + "/" +
                                       string.Format("{0:0.00}", masterPoints[i].ec10) + 
                                       "\nDateTime: " + masterPoints[i].dt.ToString("yyyy-MM-dd HH:mm:ss K") +
                                       "\nLorbebex Point ID: " + masterPoints[i].lorbebexpointid.ToString() + "\nStart/Pause/End: " + 
                                       masterPoints[i].borderGenerationStart.ToString() + "/" +
                                       masterPoints[i].borderGenerationPaused.ToString() + "/" + masterPoints[i].borderGenerationEnd.ToString();
            } else if (source == "RTK")
            {
                thisPointsDetails += string.Format("{0:0.00}", masterPoints[i].hdop) + "/" +
                                     string.Format("{0:0.00}", masterPoints[i].vdop) +
                                     "\nDateTime: " + masterPoints[i].dt.ToString("yyyy-MM-dd HH:mm:ss K") +
                                     "\nRTK Point ID: " + masterPoints[i].lorbebexpointid.ToString()
                                     + "\nStart/Pause/End: " +
                                     masterPoints[i].borderGenerationStart.ToString() + "/" +
                                     masterPoints[i].borderGenerationPaused.ToString() + "/" + masterPoints[i].borderGenerationEnd.ToString();
            }

            // A point valid for the shallow reading goes to the blue series when its driver offset
            // is NaN, and otherwise to the purple series. The same point may also enter an EC10
            // series below, so it can be plotted twice.
            if (masterPoints[i].point05Valid == true)
            {
                if (double.IsNaN(masterPoints[i].borderOffsetAsDefinedByDriverInField__feet))
                {
                    allSpatialDataPoints.Add(new CustomSpatialDataPoint(masterPoints[i].lon, masterPoints[i].lat,
                        thisPointsDetails));
                }
                else
                {
                    onlyEC05SpatialDataPoints.Add(new CustomSpatialDataPoint(masterPoints[i].lon, masterPoints[i].lat,
                        thisPointsDetails));

                    // NaN and double.MinValue both mean no override, so the driver's own offset is
                    // recorded, paired with NaN as its original.
                    if (double.IsNaN(masterPoints[i].borderOffsetOverridden__feet) || masterPoints[i].borderOffsetOverridden__feet == double.MinValue)
                    {
                        if (IsThisOffsetAlreadyInMyListOfOffsets(FoundUniqueOffsetsForTimeOfReport, masterPoints[i].borderOffsetOverridden__feet, masterPoints[i].borderOffsetAsDefinedByDriverInField__feet,false) == false)
                        {
                            if (!double.IsNaN(masterPoints[i].borderOffsetAsDefinedByDriverInField__feet) &&
                                masterPoints[i].borderOffsetAsDefinedByDriverInField__feet != double.MinValue)
                            {
                                FoundUniqueOffsetsForTimeOfReport.Add(
                                    masterPoints[i].borderOffsetAsDefinedByDriverInField__feet);
                                FoundUniqueOriginalOffsetsForTimeOfReport.Add(
                                    double.NaN);
                            }
                        }
                    }
                    else
                    {
                        // With an override, the override is the listed value and the driver's
                        // offset is kept at the same index as the original it replaced. The
                        // duplicate test only looks at listed values, so an override equal to any
                        // listed value is skipped. For example, if 10 was listed from a driver
                        // offset, a later override of 10 over a driver offset of 12 is not added
                        // and "was 12" never appears.
                        if (IsThisOffsetAlreadyInMyListOfOffsets(FoundUniqueOffsetsForTimeOfReport, masterPoints[i].borderOffsetOverridden__feet, masterPoints[i].borderOffsetAsDefinedByDriverInField__feet,true) == false)
                        {
                            if (!double.IsNaN(masterPoints[i].borderOffsetOverridden__feet) &&
                                masterPoints[i].borderOffsetOverridden__feet != double.MinValue)
                            {
                                FoundUniqueOffsetsForTimeOfReport.Add(
                                    masterPoints[i].borderOffsetOverridden__feet);
                                FoundUniqueOriginalOffsetsForTimeOfReport.Add(
                                    masterPoints[i].borderOffsetAsDefinedByDriverInField__feet);
                            }
                        }
                    }
                }
            }

            // The EC10 split follows the same rule. A point with no driver offset goes to the red
            // series and resets the run counter; a point with an offset goes to the green series.
            if (masterPoints[i].point10Valid == true)
            {
                if (double.IsNaN(masterPoints[i].borderOffsetAsDefinedByDriverInField__feet))
                {
                    OnlyEC10SpatialDataPointsWhereTheFirst5PointsHaveBeenSkippedBecauseOfCalibrationShots
                        .Add(new CustomSpatialDataPoint(masterPoints[i].lon, masterPoints[i].lat, thisPointsDetails));
                    EC10RowsProcessed = 0;
                }
                else
                {
                    // Within a run, points 0 to 4 also go to the start series, points 5 to 9 to
                    // the pause series, and later points appear only in green. For example, a run
                    // of 12 gives 5 start points, 5 pause points and 12 green points. A point
                    // whose point10Valid is false neither counts nor resets the run.
                    if (EC10RowsProcessed < 5)
                    {
                        StartPoints.Add(new CustomSpatialDataPoint(masterPoints[i].lon, masterPoints[i].lat, thisPointsDetails));
                    } else if (EC10RowsProcessed >= 5 && EC10RowsProcessed < 10)
                    {
                        PausePoints.Add(new CustomSpatialDataPoint(masterPoints[i].lon, masterPoints[i].lat, thisPointsDetails));
                    }

                    BothEC05AndEC10SpatialDataPointsWhereTheFirst5Points_WERE_SKIPPED_FOR_EC10_BecauseOfCalibrationShots
                        .Add(new CustomSpatialDataPoint(masterPoints[i].lon, masterPoints[i].lat, thisPointsDetails));
                    EC10RowsProcessed += 1;

                    // The offset bookkeeping repeats the EC05 branch. A point valid for both
                    // readings is checked twice, but the duplicate test lets it be added once.
                    if (double.IsNaN(masterPoints[i].borderOffsetOverridden__feet) || masterPoints[i].borderOffsetOverridden__feet == double.MinValue)
                    {
                        if (IsThisOffsetAlreadyInMyListOfOffsets(FoundUniqueOffsetsForTimeOfReport, masterPoints[i].borderOffsetOverridden__feet, masterPoints[i].borderOffsetAsDefinedByDriverInField__feet,false) == false)
                        {
                            if (!double.IsNaN(masterPoints[i].borderOffsetAsDefinedByDriverInField__feet) &&
                                masterPoints[i].borderOffsetAsDefinedByDriverInField__feet != double.MinValue)
                            {
                                FoundUniqueOffsetsForTimeOfReport.Add(
                                    masterPoints[i].borderOffsetAsDefinedByDriverInField__feet);
                                FoundUniqueOriginalOffsetsForTimeOfReport.Add(
                                    double.NaN);
                            }
                        }
                    }
                    else
                    {
                        if (IsThisOffsetAlreadyInMyListOfOffsets(FoundUniqueOffsetsForTimeOfReport, masterPoints[i].borderOffsetOverridden__feet, masterPoints[i].borderOffsetAsDefinedByDriverInField__feet,true) == false)
                        {
                            if (!double.IsNaN(masterPoints[i].borderOffsetOverridden__feet) &&
                                masterPoints[i].borderOffsetOverridden__feet != double.MinValue)
                            {
                                FoundUniqueOffsetsForTimeOfReport.Add(
                                    masterPoints[i].borderOffsetOverridden__feet);
                                FoundUniqueOriginalOffsetsForTimeOfReport.Add(
                                    masterPoints[i].borderOffsetAsDefinedByDriverInField__feet);
                            }
                        }
                    }
                }
            }
        }

        // All six series share the zero-stroke scatter style and the same tracker format. They
        // differ in colour, marker shape and size.
        LineSeries dataSeries = new LineSeries()
        {
            StrokeThickness = 0,
            MarkerSize = 1,
            MarkerStroke = OxyColorPalette.OxyBlue,
            MarkerType = MarkerType.Triangle,
            ItemsSource = allSpatialDataPoints,
            TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
        };

        LineSeries onlyEC05_dataSeries = new LineSeries()
        {
            StrokeThickness = 0,
            MarkerSize = 1,
            MarkerStroke = OxyColorPalette.OxyPurple,
            MarkerType = MarkerType.Triangle,
            ItemsSource = onlyEC05SpatialDataPoints,
            TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
        };

        LineSeries
            OnlyEC10SpatialDataPointsWhereTheFirst5PointsHaveBeenSkippedBecauseOfCalibrationShots_dataSeries =
                new LineSeries()
                {
                    StrokeThickness = 0,
                    MarkerSize = 1,
                    MarkerStroke = OxyColorPalette.OxyRed,
                    MarkerType = MarkerType.Triangle,
                    ItemsSource =
                        OnlyEC10SpatialDataPointsWhereTheFirst5PointsHaveBeenSkippedBecauseOfCalibrationShots,
                    TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
                };

        LineSeries STARTING_point_dataSeries =
            new LineSeries()
            {
                StrokeThickness = 0,
                MarkerSize = 3,
                MarkerStroke = OxyColorPalette.OxyBrightLimeGreen,
                MarkerType = MarkerType.Circle,
                ItemsSource =
                    StartPoints,
                TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
            };

        LineSeries PAUSE_point_dataSeries =
            new LineSeries()
            {
                StrokeThickness = 0,
                MarkerSize = 2,
                MarkerStroke = OxyColorPalette.OxyLimeGreen,
                MarkerType = MarkerType.Cross,
                ItemsSource =
                    PausePoints,
                TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
            };

        LineSeries
            BothEC05AndEC10SpatialDataPointsWhereTheFirst5Points_WERE_SKIPPED_FOR_EC10_BecauseOfCalibrationShots_dataSeries =
                new LineSeries()
                {
                    StrokeThickness = 0,
                    MarkerSize = 1,
                    MarkerStroke = OxyColorPalette.OxyGreen,
                    MarkerType = MarkerType.Triangle,
                    ItemsSource =
                        BothEC05AndEC10SpatialDataPointsWhereTheFirst5Points_WERE_SKIPPED_FOR_EC10_BecauseOfCalibrationShots,
                    TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"
                };

        // Series are drawn in collection order, so later ones appear over earlier ones. The larger
        // start and pause markers therefore sit above the green triangles at the same positions.
        mod_SpatialPlotModel.Series.Clear();
        mod_SpatialPlotModel.Series.Add(dataSeries);
        mod_SpatialPlotModel.Series.Add(OnlyEC10SpatialDataPointsWhereTheFirst5PointsHaveBeenSkippedBecauseOfCalibrationShots_dataSeries);
        mod_SpatialPlotModel.Series.Add(onlyEC05_dataSeries);
        mod_SpatialPlotModel.Series.Add(BothEC05AndEC10SpatialDataPointsWhereTheFirst5Points_WERE_SKIPPED_FOR_EC10_BecauseOfCalibrationShots_dataSeries);
        mod_SpatialPlotModel.Series.Add(PAUSE_point_dataSeries);
        mod_SpatialPlotModel.Series.Add(STARTING_point_dataSeries);

        // Each add puts one entry into both offset lists, which keeps them parallel;
        // StringifyBorderOffsets relies on this when it indexes both with i.
        string foundBorderOffsets = StringifyBorderOffsets(FoundUniqueOffsetsForTimeOfReport,
            FoundUniqueOriginalOffsetsForTimeOfReport);

        return (mod_SpatialPlotModel, foundBorderOffsets);
    }


    // Try and figure out if this offset is already in the provided list of offsets...
    private static bool IsThisOffsetAlreadyInMyListOfOffsets(List<double> listOfOffsets, double overriddenValue, double offset, bool workingWithOverriddenValue)
    {
        // A NaN value in the chosen mode counts as already present. Callers only add on false, so
        // NaN is never listed.
        if (workingWithOverriddenValue == true)
        {
            if (double.IsNaN(overriddenValue))
            {
                return true;
            }
        }
        else
        {
            if (double.IsNaN(offset))
            {
                return true;
            }
        }

        // This is a linear scan with exact == comparison, so 10 and 10.0000001 count as different
        // offsets.
        foreach (double x in listOfOffsets)
        {
            if (workingWithOverriddenValue == true)
            {
                if (x == overriddenValue)
                {
                    return true;
                }
            }
            else
            {
                if (x == offset)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a string showing each unique offset found and the original offset it superseded
    /// </summary>
    /// <param name="listOfOffsets">The offsets found</param>
    /// <param name="listOfPreviousOffsets">And which ones where superseded, </param>
    /// <returns>The offsets as a comma separated string</returns>
    private static string StringifyBorderOffsets(List<double> listOfOffsets, List<double> listOfPreviousOffsets)
    {
        // Example: offsets [10, 15] with originals [NaN, 12] give "10, 15 (was 12)". Numbers are
        // written with ToString in the current culture, and an empty list returns an empty string.
        string quickString = string.Empty;

        for (int i = 0; i < listOfOffsets.Count; i++)
        {
            // The separator goes before every entry except the first, which is detected by the
            // string still being empty.
            if (string.IsNullOrEmpty(quickString) == false)
            {
                quickString += ", ";
            }

            quickString += listOfOffsets[i].ToString();
            if (!double.IsNaN(listOfPreviousOffsets[i]))
            {
                quickString += " (was " + listOfPreviousOffsets[i].ToString() + ")";
            }
        }

        return quickString;
    }
}
