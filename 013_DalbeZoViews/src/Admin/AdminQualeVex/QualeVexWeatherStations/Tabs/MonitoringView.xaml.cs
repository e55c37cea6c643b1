/*
 * Code-behind for the monitoring tab: it loads the XAML, makes sure the accent colour is set up,
 * and applies the current application theme to the control.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

using System.Windows.Controls;
using CropRecordsWPF.Helper;
using DalbeZo.Helper;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using Wpf.Ui.Appearance;

/// <summary>
/// Interaction logic for MonitoringView.xaml.
/// </summary>
public partial class MonitoringView : UserControl
{
    public MonitoringView()
    {
        InitializeComponent();
        InterfaceColourHelper.EnsureAccentColorInitialized();
        ApplicationThemeManager.Apply(this);
    }
}
