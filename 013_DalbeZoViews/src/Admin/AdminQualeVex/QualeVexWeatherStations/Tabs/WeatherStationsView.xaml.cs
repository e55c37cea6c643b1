/*
 * Code-behind for the weather stations view. It loads the XAML, makes sure the shared accent
 * colour is set up, then applies the current application theme to the control.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using System.Windows.Controls;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs
{
    /// <summary>
    /// Interaction logic for WeatherStationsView.xaml
    /// </summary>
    public partial class WeatherStationsView : UserControl
    {
        public WeatherStationsView()
        {
            this.InitializeComponent();
            InterfaceColourHelper.EnsureAccentColorInitialized();
            Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this); 
        }
    }
}
