using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands
{
	/// <summary>
	/// Interaction logic for PlantStandExporter_Crop_View.xaml
	/// </summary>
	public partial class PlantStandExporter_Crop_View : UserControl
	{
		/// <summary>
		/// Only loads the XAML for one crop row.
		/// </summary>
		public PlantStandExporter_Crop_View()
		{
			InitializeComponent();
		}
	}
}
