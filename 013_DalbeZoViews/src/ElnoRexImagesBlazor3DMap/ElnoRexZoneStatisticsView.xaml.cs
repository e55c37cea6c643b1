/*
 * One row of zone statistics, holding the zone, image count, percent and coefficient of variation
 * as strings. Setting Zone looks up its display colour in a static map built once from
 * SwatColorMap. Setting CV sorts the value into a variability band and gives it a colour. The
 * constructor assigns through the properties, so ZoneColor and the variability fields are filled
 * as soon as it returns.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Collections.Generic;

namespace DalbeZo.Views.ElnoRexImagesBlazor3DMap
{
	public class ElnoRexZoneStatisticsViewModel : ViewModelBase
	{
		public ElnoRexZoneStatisticsViewModel(string zone, string imageCount, string percent, string cv)
		{
			this.Zone = zone;
			this.ImageCount = imageCount;
			this.Percent = percent;
			this.CV = cv;
		}

		public string Zone
		{
			get => zone;
			set
			{
				zone = value;
				RaisePropertyChanged("Zone");
				// Indexer lookup, so it throws KeyNotFoundException for any zone that is not a
				// key: only "0" to one less than the colour count, and "All".
				this.ZoneColor = zoneColors[zone];
			}
		}

		public string ZoneColor
		{
			get => zoneColor;
			set
			{
				zoneColor = value;
				RaisePropertyChanged("ZoneColor");
			}
		}

		public string ImageCount
		{
			get => imageCount;
			set
			{
				imageCount = value;
				RaisePropertyChanged("ImageCount");
			}
		}

		public string Percent {
			get => percent;
			set
			{
				percent = value;
				RaisePropertyChanged("Percent");
			}
		}

		public string CV {
			get => cv;
			set
			{
				cv = value;
				RaisePropertyChanged("CV");

				// When the text doesn't parse under the current culture, Variability and
				// VariabilityColor keep their earlier values, or stay null.
				if (double.TryParse(cv, out double val)) {
					// Each upper bound is exclusive, so 0.9 gives "Normal" and "Yellow", while
					// exactly 1.6 gives "Very High".
					if (val < 0.4) {
						this.Variability = "Very Low";
						this.VariabilityColor = "DarkGreen";
					} else if (val < 0.8) {
						this.Variability = "Low";
						this.VariabilityColor = "LightGreen";
					} else if (val < 1.2) {
						this.Variability = "Normal";
						this.VariabilityColor = "Yellow";
					} else if (val < 1.6) {
						this.Variability = "High";
						this.VariabilityColor = "Orange";
					} else {
						this.Variability = "Very High";
						this.VariabilityColor = "Red";
					}
				}
			}
		}

		public string Variability
		{
			get => variability; 
			set	{
				variability = value;
				RaisePropertyChanged("Variability");
			}
		} 

		public string VariabilityColor 
			{ get => variabilityColor; 
			set
			{
				variabilityColor = value;
				RaisePropertyChanged("VariabilityColor");
			}
		}  

		private static readonly Dictionary<string, string> zoneColors;
		static ElnoRexZoneStatisticsViewModel()
		{
			// The bytes are read as groups of four. The first three bytes of each group become
			// RRGGBB with an FF alpha, e.g. bytes 0x10, 0x20, 0x30 give "#FF102030". The fourth
			// byte is ignored, and integer division drops any incomplete trailing group.
			byte[] colors = SwatColorMap.GetColorMapColors();
			zoneColors = new Dictionary<string, string>();
			for (int i = 0; i < colors.Length / 4; i++) {
				zoneColors.Add(i.ToString(), "#FF" + colors[i * 4].ToString("X2") + colors[i * 4 + 1].ToString("X2") + colors[i * 4 + 2].ToString("X2"));
			}
			// The "All" row maps to a null colour, so it has no zone colour.
			zoneColors.Add("All", null);
		}
		private string zone;
		private string zoneColor;
		private string imageCount;
		private string percent;
		private string cv;
		private string variability;
		private string variabilityColor;
	}
}
