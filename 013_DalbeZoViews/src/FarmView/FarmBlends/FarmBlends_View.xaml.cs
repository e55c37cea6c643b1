using System.Windows.Controls;

namespace DalbeZo.Views.FarmView.FarmBlends
{
	/// <summary>
	/// Interaction logic for FarmBlends_View.xaml
	/// </summary>
	public partial class FarmBlends_View : UserControl
	{
		/// <summary>
		/// Code-behind only loads the XAML; all behaviour lives in FarmBlends_ViewModel.
		/// </summary>
		public FarmBlends_View()
		{
			this.InitializeComponent();
		}
	}
}
