/*
 * Code-behind for the devices tab: it loads the XAML, makes sure the accent colour is set up, then
 * applies the current application theme to this control.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF.Helper;
using DalbeZo.Helper;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using Wpf.Ui.Appearance;

/// <summary>
/// Interaction logic for DevicesView.xaml.
/// </summary>
public partial class DevicesView : UserControl
{
    public DevicesView()
    {
        InitializeComponent();
        InterfaceColourHelper.EnsureAccentColorInitialized();
        ApplicationThemeManager.Apply(this);

    }

}
