using DalbeZo.Views.Reports.PlantingDateReportWPF;
using DalbeZo.Views.Reports.WinterSurvivalAnalysisWPF.WinterSurvivalAnalysis_ViewModel;
using CropRecordsClientDB;
using CropRecordsClientDB.Report;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.VisualElementModel;
using CropRecordsWPF;
using CropRecordsWPF.Report;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Series;
using System.Windows.Controls;
using DalbeZo.Views.Reports.WinterSurvivalAnalysisWPF;
using DalbeZo.Views.MapTabMain.RateCalculator;


namespace DalbeZo.Views.Reports.FieldHistoryReportWPF {
  /// <summary>
  /// Interaction logic for FieldHistoryReport_View.xaml
  /// </summary>
  public partial class FieldHistoryReport_View : UserControl {

    /// <summary>
    /// Code-behind only. The body does nothing beyond loading the XAML.
    /// </summary>
    public FieldHistoryReport_View() {

      InitializeComponent();




    }
  }
}
