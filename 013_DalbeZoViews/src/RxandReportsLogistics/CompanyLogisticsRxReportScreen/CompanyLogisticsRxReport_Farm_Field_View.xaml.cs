/*
 * Code-behind for a user control defined in XAML; its constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
    /// <summary>
    /// Interaction logic for CompanyLogisticsRxReport_Farm_Field_View.xaml
    /// </summary>
    public partial class CompanyLogisticsRxReport_Farm_Field_View : UserControl
    {
        public CompanyLogisticsRxReport_Farm_Field_View()
        {
            InitializeComponent();
        }
    }
}
