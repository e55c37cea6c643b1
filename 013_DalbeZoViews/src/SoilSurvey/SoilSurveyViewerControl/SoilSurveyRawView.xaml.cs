/*
 * Code-behind for the raw soil survey control; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl
{
    /// <summary>
    /// Interaction logic for SoilSurveyRawView.xaml
    /// </summary>
    public partial class SoilSurveyRawView : UserControl
    {
        public SoilSurveyRawView()
        {
            InitializeComponent();
        }
    }
}
