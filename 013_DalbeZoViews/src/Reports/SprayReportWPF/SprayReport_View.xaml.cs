using System.Windows.Controls;

namespace DalbeZo.Views.Reports.SprayReportWPF
{
    /// <summary>
    /// Interaction logic for SprayReport_View.xaml
    /// </summary>
    public partial class SprayReport_View : UserControl
    {
        /// <summary>
        /// This is a host control whose inner panel, mainPanel, starts empty.
        /// </summary>
        public SprayReport_View()
        {
            InitializeComponent();
        }
    }
}
