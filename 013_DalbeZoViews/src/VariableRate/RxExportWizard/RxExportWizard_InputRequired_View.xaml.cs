/*
 * Code-behind for the wizard's input-required step: it builds the XAML, runs the accent-colour
 * setup, and then applies the Wpf.Ui application theme.
 */
using CropRecordsWPF.Helper;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.RxExportWizard
{
	/// <summary>
	/// Interaction logic for RxExportWizard_InputRequired_View.xaml
	/// </summary>
	public partial class RxExportWizard_InputRequired_View : UserControl
	{
		public RxExportWizard_InputRequired_View()
		{
			InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
		}
	}
}
