/*
 * Builds an OxyPlot scatter chart of image locations, with longitude on the horizontal axis and
 * latitude on the vertical axis. When points are given, it splits them on JunkImage into red
 * crosses and blue dots, with hover text built from each point's properties. Without points, it
 * plots 20000 generated sample points as blue dots only.
 */
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting
{
	public class ElnoRexImageTroubleshooting_PlotManager
	{
		public static PlotModel GeneratePlot(List<ElnoRexImageTroubleshooting_PlotPoint>? points = null)
		{
			// Create a PlotModel
			PlotModel plotModel = new PlotModel();


			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, Title = "Longitude" });
			plotModel.Axes.Add(new LinearAxis { Position = AxisPosition.Left, Title = "Latitude" });

			// Create a LineSeries
			var lineSeries = new LineSeries
			{
				StrokeThickness = 0, // Thickness of the line
				MarkerSize = 3, // Size of the markers
				MarkerStroke = OxyColors.Red, // Stroke color of the markers
				MarkerType = MarkerType.Cross, // Type of the markers
				TrackerFormatString = (points != null)
									? "{0}\nLongitude: {2}\nLatitude: {4}\n" +
									  "Farm ID: {FarmId}\n" +
									  "Field ID: {FieldId}\n" +
									  "Field Name: {FieldName}\n" +
									  "SWAT Zone: {SwatZone}\n" +
									  "Image Size: {ImageSize}\n" +
									  "Junk Image: {JunkImage}\n" +
									  "Crop Group: {CropGroup}\n" +
									  "Has Crop Planting: {HasCropPlanting}\n"
									: "{0}\n{1} = {2},\n{3} = {4},\n{Metadata}"

			};


			// StrokeThickness 0 hides the connecting line, so only the markers show. In the
			// tracker text, {0} is the series title and {2} and {4} are the x and y values, while
			// names in braces are read from the hovered PlotPoint's properties.
			var lineSeries2 = new LineSeries
			{
				StrokeThickness = 0, // Thickness of the line
				MarkerSize = 2, // Size of the markers
				MarkerStroke = OxyColorPalette.OxyBlue, // Stroke color of the markers
				MarkerFill = OxyColorPalette.OxyBlue,
				MarkerType = MarkerType.Circle, // Type of the markers
				TrackerFormatString = (points != null)
									? "{0}\nLongitude: {2}\nLatitude: {4}\n" +
									  "Farm ID: {FarmId}\n" +
									  "Field ID: {FieldId}\n" +
									  "Field Name: {FieldName}\n" +
									  "SWAT Zone: {SwatZone}\n" +
									  "Image Size: {ImageSize}\n" +
									  "Junk Image: {JunkImage}\n" +
									  "Crop Group: {CropGroup}\n" +
									  "Has Crop Planting: {HasCropPlanting}\n"
									: "{0}\n{1}: {2},\n{3}: {4}"
			};



			// When points are supplied, the ?? operator yields points itself; otherwise
			// Generate(20000) supplies samples whose Y is negated when it is wrapped as latitude.
			IEnumerable<ElnoRexImageTroubleshooting_PlotPoint> randomPoints = points ?? SpatialPlotModelUpdater.Generate(20000)
					.Select(pt => new ElnoRexImageTroubleshooting_PlotPoint(pt.X, -pt.Y));


			// Example: three points with one JunkImage true give one red cross in the first series
			// and two blue dots in the second.
			if (points != null)
			{
				var junkImages = points.Where(p => p.JunkImage).ToList();
				var normalImages = points.Where(p => !p.JunkImage).ToList();

				lineSeries.ItemsSource = junkImages;
				lineSeries2.ItemsSource = normalImages;

				plotModel.Series.Add(lineSeries);
				plotModel.Series.Add(lineSeries2);

			}
			else
			{
				// For sample data only the blue series is added to the model.
				lineSeries2.ItemsSource = randomPoints;

				plotModel.Series.Add(lineSeries2);
			}

			// Return the PlotModel
			return plotModel;
		}
	}
}
