/*
 * Code-behind that only builds this control's XAML-defined content on construction.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;

public partial class SoilSurveyFilteredView: UserControl
{
    public SoilSurveyFilteredView()
    {
        InitializeComponent();
    }

}
