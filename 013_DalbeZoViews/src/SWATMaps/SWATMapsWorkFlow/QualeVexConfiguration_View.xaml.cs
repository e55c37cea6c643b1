/*
 * WPF user control that loads its XAML content, then applies the Wpf.Ui application theme to
 * itself.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

public partial class QualeVexConfiguration_View : UserControl
{
    public QualeVexConfiguration_View()
    {
        InitializeComponent();
        // Runs after InitializeComponent, so the XAML content already exists when the theme is
        // applied.
        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}
