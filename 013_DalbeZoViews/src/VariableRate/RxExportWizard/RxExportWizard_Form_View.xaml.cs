/*
 * Code-behind for the export wizard's form step: it loads the XAML content, runs the shared
 * accent-colour setup, then applies the Wpf.Ui theme.
 */
using CropRecordsWPF.Helper;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.RxExportWizard
{
	/// <summary>
	/// Interaction logic for RxExportWizard_Form_View.xaml
	/// </summary>
	public partial class RxExportWizard_Form_View : UserControl
	{
		public RxExportWizard_Form_View()
		{
			InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
		}
	}
}
