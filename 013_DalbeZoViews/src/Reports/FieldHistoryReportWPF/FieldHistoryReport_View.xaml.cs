/*
 * Code-behind for the field history report view: the constructor only builds the XAML-defined
 * layout through InitializeComponent, and no data, state or other logic lives here.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using System.Windows.Controls;


namespace DalbeZo.Views.Reports.FieldHistoryReportWPF {
  /// <summary>
  /// Interaction logic for FieldHistoryReport_View.xaml
  /// </summary>
  public partial class FieldHistoryReport_View : UserControl {

    public FieldHistoryReport_View() {

      InitializeComponent();




    }
  }
}
