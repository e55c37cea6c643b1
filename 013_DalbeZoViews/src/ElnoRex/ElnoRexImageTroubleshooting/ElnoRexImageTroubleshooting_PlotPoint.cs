/*
 * Carries one image location plus its farm, field, zone, size and crop details. GetDataPoint gives
 * OxyPlot longitude as X and latitude as Y, while the other properties feed the chart's hover text
 * by name.
 */
using OxyPlot;
using System;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting
{
	public class ElnoRexImageTroubleshooting_PlotPoint: IDataPointProvider
	{
		public ElnoRexImageTroubleshooting_PlotPoint(double longitude, double latitude)
		{
			this.Longitude = longitude;
			this.Latitude = latitude;
		}
		public double Longitude { get; set; }
		public double Latitude { get; set; }
		public Guid FarmId { get; set; }
		public Guid FieldId { get; set; }
		public string? FieldName { get; set; }
		public int SwatZone { get; set; }
		public double ImageSize { get; set; }
		public bool JunkImage { get; set; }
		public string? CropGroup { get; set; }
		public bool HasCropPlanting { get; set; }
		public DataPoint GetDataPoint()
		{
			return new DataPoint(this.Longitude, this.Latitude);
		}
	}
}
