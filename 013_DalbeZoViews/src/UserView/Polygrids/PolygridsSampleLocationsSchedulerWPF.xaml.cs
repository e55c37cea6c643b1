/*
 * Code-behind for the scheduler's XAML user control; its constructor only calls
 * InitializeComponent, which builds the control from its XAML markup.
 */
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.Polygrids
{
    /// <summary>
    /// Interaction logic for PolygridsSampleLocationsSchedulerWPF.xaml
    /// </summary>
    public partial class PolygridsSampleLocationsSchedulerWPF : UserControl
    {
        public PolygridsSampleLocationsSchedulerWPF()
        {
            InitializeComponent();
        }
    }
}
