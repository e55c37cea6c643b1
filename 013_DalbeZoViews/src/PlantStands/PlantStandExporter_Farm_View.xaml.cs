using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands
{
	/// <summary>
	/// Interaction logic for PlantStandExporter_Farm_View.xaml
	/// </summary>
	public partial class PlantStandExporter_Farm_View : UserControl
	{
		/// <summary>
		/// Only loads the XAML for one farm row.
		/// </summary>
		public PlantStandExporter_Farm_View()
		{
			InitializeComponent();
		}
	}
}
