/*
 * Code-behind for the bay map report screen control, which the main view model names as its view;
 * the constructor loads its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.BayMapReports.BayMapReportMainViews
{
    /// <summary>
    /// Interaction logic for BayMapReportMainView_View.xaml
    /// </summary>
    public partial class BayMapReportMainView_View : UserControl
    {
        public BayMapReportMainView_View()
        {
            InitializeComponent();
        }
    }
}
