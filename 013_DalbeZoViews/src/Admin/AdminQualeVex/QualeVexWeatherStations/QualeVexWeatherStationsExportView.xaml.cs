/*
 * Code-behind for the export view: once the XAML content is built, it makes sure the accent colour
 * is initialised and then applies the current application theme to this control.
 */
using System.Windows.Controls;
using CropRecordsWPF.Helper;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations
{
    public partial class QualeVexWeatherStationsExportView : UserControl
    {
        public QualeVexWeatherStationsExportView()
        {
            this.InitializeComponent();

            InterfaceColourHelper.EnsureAccentColorInitialized();

            ApplicationThemeManager.Apply(this);
        }
    }
}
