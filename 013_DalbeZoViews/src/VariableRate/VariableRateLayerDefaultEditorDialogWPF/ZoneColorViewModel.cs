using System.Windows;
using System.Windows.Media;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
	/// <summary>
	/// Pairs a zone index with the brush used to draw that zone.
	/// </summary>
	public class ZoneColorViewModel
	{
		public int ZoneIndex { get; set; } // The index of the zone
		public SolidColorBrush Color { get; set; } // The color associated with the zone
	}
}
