namespace DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;

/// <summary>
/// Interaction logic for BenchmarkYieldSetEditView.xaml
/// </summary>
public partial class BenchmarkYieldSetEditView
{
	/// <summary>
	/// Applies the current Wpf.Ui theme after the XAML is loaded.
	/// </summary>
	public BenchmarkYieldSetEditView()
	{
		InitializeComponent();

        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}
