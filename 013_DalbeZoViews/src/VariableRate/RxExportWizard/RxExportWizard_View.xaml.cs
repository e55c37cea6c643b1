/*
 * Code-behind for the outer wizard control: it loads its XAML, runs the shared accent-colour
 * setup, then applies the Wpf.Ui application theme.
 */
using CropRecordsWPF.Helper;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.RxExportWizard
{
	/// <summary>
	/// Interaction logic for RxExportWizard_View.xaml
	/// </summary>
	public partial class RxExportWizard_View : UserControl
	{
		public RxExportWizard_View()
		{
			InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
		}
	}
}
