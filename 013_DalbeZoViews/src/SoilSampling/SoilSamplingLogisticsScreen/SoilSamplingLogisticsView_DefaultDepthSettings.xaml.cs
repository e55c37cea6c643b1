/*
 * Code-behind for the default depth settings control of the soil sampling logistics screen; its
 * constructor only loads the markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.SoilSamplingLogisticsScreen
{
    /// <summary>
    /// Interaction logic for SoilSamplingLogisticsView_DefaultDepthSettings.xaml
    /// </summary>
    public partial class SoilSamplingLogisticsView_DefaultDepthSettings : UserControl
    {
        public SoilSamplingLogisticsView_DefaultDepthSettings()
        {
            InitializeComponent();
        }

    }
}
