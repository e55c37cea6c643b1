/*
 * Code-behind for a report user control; its constructor only loads the control's XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Reports.AdjacentCropReport
{
    /// <summary>
    /// Interaction logic for AdjacentCropReportView_View.xaml
    /// </summary>
    public partial class AdjacentCropReportView_View : UserControl
    {
        public AdjacentCropReportView_View()
        {
            InitializeComponent();
        }
    }
}
