/*
 * Code-behind for the sampler dashboard user control; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.AssignedSoilSamplerDashboard
{
    /// <summary>
    /// Interaction logic for AssignedSoilSamplerDashboard_View.xaml
    /// </summary>
    public partial class AssignedSoilSamplerDashboard_View : UserControl
    {
        public AssignedSoilSamplerDashboard_View()
        {
            InitializeComponent();
        }
    }
}
