namespace DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;

/// <summary>
/// Interaction logic for BenchmarkYieldRowView.xaml
/// </summary>
public partial class BenchmarkYieldRowView
{
	/// <summary>
	/// Applies the current Wpf.Ui theme after the XAML is loaded.
	/// </summary>
	public BenchmarkYieldRowView()
	{
		InitializeComponent();

        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}
