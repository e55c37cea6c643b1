/*
 * Code-behind that builds the soil test print report user control from its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.SoilTests.SoilTestPrintReportWPF
{
    /// <summary>
    /// Interaction logic for SoilTestPrintReport_View.xaml
    /// </summary>
    public partial class SoilTestPrintReport_View : UserControl
    {
        public SoilTestPrintReport_View()
        {
            InitializeComponent();
        }
    }
}
