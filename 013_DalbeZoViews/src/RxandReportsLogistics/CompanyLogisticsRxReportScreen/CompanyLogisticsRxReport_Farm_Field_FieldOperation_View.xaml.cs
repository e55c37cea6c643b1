/*
 * Code-behind for a user control whose layout is defined in XAML; construction only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.RxandReportsLogistics.CompanyLogisticsRxReportScreen
{
    /// <summary>
    /// Interaction logic for CompanyLogisticsRxReport_Farm_Field_FieldOperation_View.xaml
    /// </summary>
    public partial class CompanyLogisticsRxReport_Farm_Field_FieldOperation_View : UserControl
    {
        public CompanyLogisticsRxReport_Farm_Field_FieldOperation_View()
        {
            InitializeComponent();
        }
    }
}
