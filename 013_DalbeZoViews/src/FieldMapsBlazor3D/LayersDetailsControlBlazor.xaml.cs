using System.Windows.Controls;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
	/// <summary>
	/// Provides a UI to display the details of a field map elevation grid's layer metadata.
	/// </summary>
	public partial class LayersDetailsControlBlazor : UserControl
	{
		/// <summary>
		/// View for the layer details list; its data comes from
		/// LayersDetailsControlBlazor_ViewModel.
		/// </summary>
		public LayersDetailsControlBlazor()
		{
			InitializeComponent();
		}
	}
}
