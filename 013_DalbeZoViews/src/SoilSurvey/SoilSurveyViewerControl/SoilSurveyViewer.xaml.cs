/*
 * Code-behind for the soil survey viewer control; the constructor only loads its XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl
{
    /// <summary>
    /// Interaction logic for SoilSurveyViewer.xaml
    /// </summary>
    public partial class SoilSurveyViewer : UserControl
    {
        public SoilSurveyViewer()
        {
            InitializeComponent();
        }
    }
}
