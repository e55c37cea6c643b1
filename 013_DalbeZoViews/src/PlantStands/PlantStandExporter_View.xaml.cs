using System.Windows.Controls;

namespace DalbeZo.Views.PlantStands
{
	/// <summary>
	/// Interaction logic for PlantStandExporter_View.xaml
	/// </summary>
	public partial class PlantStandExporter_View : UserControl
	{
		/// <summary>
		/// Only loads the XAML for the export screen.
		/// </summary>
		public PlantStandExporter_View()
		{
			InitializeComponent();
		}
	}
}
