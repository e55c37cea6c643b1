/*
 * Builds OxyPlot models for time-based charts. GetTempTimeModel returns a placeholder chart of
 * pseudo-random values spaced two weeks apart, so the plot control has something to render before
 * real points are loaded. UpdateTimeModel turns a list of field points into two line series, one
 * for the 05 readings and one for the 10 readings. The source argument picks the values:
 * compensated EC readings for "EC", and HDOP and VDOP for "RTK". Both methods return a new model
 * each call, and the caller assigns it to the plot control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class TimeValue
    {
        public TimeSpan Time { get; set; }
        public double Value { get; set; }
    }

    public class TimeModelUpdater
    {
        #region Control Updaters
        public static PlotModel GetTempTimeModel(string modelTipText)
        {
            PlotModel tempTimeModel = new PlotModel { Title = "Time Representation", Subtitle = "(Time/Value)", TitleToolTip = modelTipText };
            tempTimeModel.Axes.Add(new DateTimeAxis { Position = OxyPlot.Axes.AxisPosition.Bottom });
            tempTimeModel.Axes.Add(new LinearAxis { Position = OxyPlot.Axes.AxisPosition.Left });
            // Fixed seed 13 produces the same value sequence on every call, so the placeholder
            // chart never changes between calls.
            Random ranGen = new Random(13);

            var Values = new Collection<DateValue>();
            DateTime startTime = new DateTime(2010, 1, 1);
            DateTime endTime = new DateTime(2015, 1, 1);
            // 24 × 60 × 60 × 7 × 2 = 1,209,600 seconds, which is 14 days. The inclusive loop over
            // the five-year span adds 131 points.
            double seconds = (24 * 60 * 60 * 7 * 2);
            DateTime dt = startTime;
            while (dt <= endTime)
            {
                Values.Add(new DateValue { Date = dt, Value = ranGen.NextDouble(), Metadata = "Please load some points..." });
                dt = dt.AddSeconds(seconds);
            }
            var ts = new LineSeries { StrokeThickness = 1, MarkerSize = 1, ItemsSource = Values, DataFieldX = "Date", DataFieldY = "Value", MarkerStroke = OxyColorPalette.OxyOrange, MarkerType = OxyPlot.MarkerType.Plus };
            // OxyPlot fills {0} with the series title, {1} and {2} with the X axis title and
            // value, and {3} and {4} with the Y axis title and value. {Metadata} reads that
            // property from the hovered item.
            ts.TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}";
            tempTimeModel.Series.Add(ts);
            // model causes the Plot ctrl to render the chart.
            return tempTimeModel;
        }
        /// <summary>
        /// The two series are filled independently: a point adds to the 05 series only if
        /// point05Valid is set, and to the 10 series only if point10Valid is set. A source other
        /// than "EC" or "RTK" adds nothing, so both series come back empty.
        /// </summary>
        public static PlotModel UpdateTimeModel(string Title, string Subtitle, string xTitle, string yTitle, string valuesOnGraph, string source, List<CropRecordsPCL.LorbeBex.LorbebexFieldPoint> masterPoints)
        {
            PlotModel lineTimeModel = new PlotModel { Title = Title, Subtitle = Subtitle };
            lineTimeModel.Axes.Add(new DateTimeAxis { Position = OxyPlot.Axes.AxisPosition.Bottom, Title = xTitle});
            lineTimeModel.Axes.Add(new LinearAxis { Position = OxyPlot.Axes.AxisPosition.Left, Title = yTitle});

            var EC05 = new Collection<DateValue>();
            var EC10 = new Collection<DateValue>();
            for (int x = 0; x < masterPoints.Count; x++)
            {
                string optionalTooltip = string.Empty;
                if (source == "EC")
                {
                    // For EC, the tooltip shows the raw ec05 and ec10 readings while the plotted
                    // values are the compensated ones. For example, with valuesOnGraph "EC" the
                    // tooltip reads "farm - field", a line break, then "EC: 12.5/20.1".
                    optionalTooltip = masterPoints[x].farmName + " - " + masterPoints[x].fieldName + "\n" + valuesOnGraph + ": " + masterPoints[x].ec05.ToString() + "/" + masterPoints[x].ec10.ToString();
                }
                else if (source == "RTK")
                {
                    optionalTooltip = masterPoints[x].farmName + " - " + masterPoints[x].fieldName + "\n";
                }

                if (masterPoints[x].point05Valid)
                {
                    if (source == "EC")
                    {
                        EC05.Add(new DateValue { Date = masterPoints[x].dt, Value = masterPoints[x].compensated_ec05, Metadata = optionalTooltip });
                    } else if (source == "RTK")
                    {
                        EC05.Add(new DateValue { Date = masterPoints[x].dt, Value = masterPoints[x].hdop, Metadata = optionalTooltip });
                    }
                }
                if (masterPoints[x].point10Valid)
                {
                    if (source == "EC")
                    {
                        EC10.Add(new DateValue { Date = masterPoints[x].dt, Value = masterPoints[x].compensated_ec10, Metadata = optionalTooltip });
                    }
                    else if (source == "RTK")
                    {
                        EC10.Add(new DateValue { Date = masterPoints[x].dt, Value = masterPoints[x].vdop, Metadata = optionalTooltip });
                    }
                }
            }

            // The 05 series gets blue markers and the 10 series red markers. Both are added to the
            // model even when empty.
            var ts05 = new LineSeries { StrokeThickness = 1, MarkerSize = 1, ItemsSource = EC05, DataFieldX = "Date", DataFieldY = "Value", MarkerStroke = OxyColorPalette.OxyBlue, MarkerType = OxyPlot.MarkerType.Plus };
            ts05.TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}";
            var ts10 = new LineSeries { StrokeThickness = 1, MarkerSize = 1, ItemsSource = EC10, DataFieldX = "Date", DataFieldY = "Value", MarkerStroke = OxyColorPalette.OxyRed, MarkerType = OxyPlot.MarkerType.Plus };
            ts10.TrackerFormatString = "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}";

            lineTimeModel.Series.Add(ts05);
            lineTimeModel.Series.Add(ts10);
            return lineTimeModel;
        }
        #endregion
    }
}
