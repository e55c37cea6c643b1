using System.Windows.Controls;

namespace DalbeZo.Views.Reports.SprayReportWPF
{
    /// <summary>
    /// Interaction logic for SprayReport_View.xaml
    /// </summary>
    public partial class SprayReport_View : UserControl
    {
        /// <summary>
        /// Hosts the shared report layout with the spray print buttons, details and popup.
        /// </summary>
        public SprayReport_View()
        {
            InitializeComponent();
        }
    }
}
