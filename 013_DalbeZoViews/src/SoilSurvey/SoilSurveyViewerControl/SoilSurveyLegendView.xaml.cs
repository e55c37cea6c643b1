/*
 * Builds the legend control from its XAML and opens any hyperlink routed to its handler through
 * the operating system's shell.
 */
using System.Diagnostics;
using System.Windows.Navigation;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSurvey.SoilSurveyViewerControl;

public partial class SoilSurveyLegendView : UserControl
{
    public SoilSurveyLegendView()
    {
        InitializeComponent();
    }

    private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        // Marking the event handled stops it routing any further up the element tree.
        e.Handled = true;
    }

}
