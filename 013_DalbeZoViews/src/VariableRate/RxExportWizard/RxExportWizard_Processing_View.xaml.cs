/*
 * Code-behind for the wizard's processing step: it loads its XAML, runs the shared accent-colour
 * setup, then applies the current Wpf.Ui theme.
 */
using CropRecordsWPF.Helper;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.RxExportWizard
{
	/// <summary>
	/// Interaction logic for RxExportWizard_Processing_View.xaml
	/// </summary>
	public partial class RxExportWizard_Processing_View : UserControl
	{
		public RxExportWizard_Processing_View()
		{
			InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
		}
	}
}
