using System.Windows.Controls;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
	/// <summary>
	/// Interaction logic for FieldMapsBlazor3D_View.xaml
	/// </summary>
	public partial class FieldMapsBlazor3D_View : UserControl
	{
		/// <summary>
		/// Hosts the 3D field-map screen, including the elevation grid file name.
		/// </summary>
		public FieldMapsBlazor3D_View()
		{
			InitializeComponent();
		}
	}
}
