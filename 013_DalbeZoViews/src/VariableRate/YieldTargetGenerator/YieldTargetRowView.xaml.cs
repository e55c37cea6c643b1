/*
 * Code-behind for a yield target row control: it loads its XAML layout, makes sure the accent
 * colour is set up, then applies the application theme to itself.
 */
using CropRecordsWPF.Helper;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.VariableRate.YieldTargetGenerator;

public partial class YieldTargetRowView : UserControl
{
    public YieldTargetRowView()
    {
        InitializeComponent();
        InterfaceColourHelper.EnsureAccentColorInitialized();
        ApplicationThemeManager.Apply(this);
    }
}
