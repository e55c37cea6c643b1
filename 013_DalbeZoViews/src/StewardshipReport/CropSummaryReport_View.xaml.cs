/*
 * Code-behind for the crop summary report view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport
{
    /// <summary>
    /// Interaction logic for CropSummaryReport.xaml
    /// </summary>
    public partial class CropSummaryReport_View : UserControl
    {
        public CropSummaryReport_View()
        {
            InitializeComponent();
        }
    }
}
