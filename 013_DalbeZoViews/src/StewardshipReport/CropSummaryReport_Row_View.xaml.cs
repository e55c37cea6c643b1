/*
 * Code-behind for the crop summary row view; its constructor only loads the layout defined in
 * XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.StewardshipReport
{
    /// <summary>
    /// Interaction logic for CropSummaryReportRow.xaml
    /// </summary>
    public partial class CropSummaryReportRow_View : UserControl
    {
        public CropSummaryReportRow_View()
        {
            InitializeComponent();
        }
    }
}
