using CropRecordsWPF.Helper;

namespace DalbeZo.Views.VariableRate.YieldTargetGenerator;

/// <summary>
/// Interaction logic for YieldTargetAutoGeneratorView
/// </summary>
public partial class YieldTargetAutoGeneratorView
{
    public YieldTargetAutoGeneratorView()
    {
        InitializeComponent();

        // force the theme to be correct for standlone usage on services desktop.
        InterfaceColourHelper.EnsureAccentColorInitialized();
        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}
