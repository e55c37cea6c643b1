/*
 * Code-behind for a user control whose hyperlinks open their address through the operating system
 * shell.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for WeatherStationProperties_View.xaml
    /// </summary>
    public partial class QualeVexWorkFlowWeatherStationProperties_View : UserControl
    {
        public QualeVexWorkFlowWeatherStationProperties_View()
        {
            InitializeComponent();

        }
        void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = e.Uri.AbsoluteUri, UseShellExecute = true });
            // Marking the event handled stops the hyperlink from also navigating by itself.
            e.Handled = true;
        }
    }
}
