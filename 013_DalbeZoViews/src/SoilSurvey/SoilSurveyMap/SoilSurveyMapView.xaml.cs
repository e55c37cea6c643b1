/*
 * Code-behind for the soil survey map control; the constructor only loads the control's
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyMap
{
    /// <summary>
    /// Interaction logic for SoilSurveyMapView.xaml
    /// </summary>
    public partial class SoilSurveyMapView : UserControl
    {
        public SoilSurveyMapView()
        {
            InitializeComponent();
        }
    }
}
