namespace DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;

/// <summary>
/// Interaction logic for BenchmarkYieldSetRowView.xaml
/// </summary>
public partial class BenchmarkYieldSetRowView
{
	/// <summary>
	/// Applies the current Wpf.Ui theme after the XAML is loaded.
	/// </summary>
	public BenchmarkYieldSetRowView()
	{
		InitializeComponent();

        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}
