namespace DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;

/// <summary>
/// Interaction logic for BenchmarkYieldSetNewView.xaml
/// </summary>
public partial class BenchmarkYieldSetNewView
{
	/// <summary>
	/// Applies the current Wpf.Ui theme after the XAML is loaded.
	/// </summary>
	public BenchmarkYieldSetNewView()
	{
		InitializeComponent();

        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}
