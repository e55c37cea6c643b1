/*
 * Code-behind for the add-new-report criteria view; it only builds the XAML layout, and all
 * behavior comes from the bound view model.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingReportWPFMainView;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddNewReport {
  /// <summary>
  /// Interaction logic for FieldScoutingAddNewReportView.xaml
  /// </summary>
  public partial class FieldScoutingAddNewReportView : UserControl {
    public FieldScoutingAddNewReportView() {
      InitializeComponent();
    }

  }
}
