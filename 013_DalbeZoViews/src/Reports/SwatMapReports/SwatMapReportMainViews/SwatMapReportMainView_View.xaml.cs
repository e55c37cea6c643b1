/*
 * Code-behind for the main swat map reports user control; its constructor only builds the layout
 * defined in the control's XAML.
 */
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews
{
    /// <summary>
    /// Interaction logic for SwatMapReportMainView_View.xaml
    /// </summary>
    public partial class SwatMapReportMainView_View : UserControl
    {
        public SwatMapReportMainView_View()
        {
            InitializeComponent();
        }
    }
}
