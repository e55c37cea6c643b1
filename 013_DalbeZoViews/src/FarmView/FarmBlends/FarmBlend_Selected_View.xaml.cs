using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmBlends
{
	/// <summary>
	/// Interaction logic for FarmBlend_Selected_View.xaml
	/// </summary>
	public partial class FarmBlend_Selected_View : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; its bindings come from
		/// FarmBlend_Selected_View_ViewModel.
		/// </summary>
		public FarmBlend_Selected_View()
		{
			this.InitializeComponent();
		}
	}
}
