/*
 * Code-behind for the wizard's summary step: it builds the XAML content, runs the accent-colour
 * setup, then applies the Wpf.Ui theme to it.
 */
using CropRecordsWPF.Helper;
using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.RxExportWizard
{
	/// <summary>
	/// Interaction logic for RxExportWizard_Summary_View.xaml
	/// </summary>
	public partial class RxExportWizard_Summary_View : UserControl
	{
		public RxExportWizard_Summary_View()
		{
			InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
		}
	}
}
