/*
 * Drives the plant stand report screen: it lists the farm's plant stand reports, fills each row's
 * details from its linked observations, and prints the selected report to PDF. One pair of popup
 * view models is created with the instance and reused each time the create-report or
 * add-observation windows open. Refreshing a row re-reads its linked observations, so changes
 * saved by a popup appear after the refresh.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Reports.PlantStandAddNewReport;
using DalbeZo.Views.Reports.PlantStandAddObservationToReport;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using GeoLibrary.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RenraTec.Reports;
using BaseRow = CropRecordsClientDB.BaseRow;

#nullable disable
namespace DalbeZo.Views.Reports.PlantStandsWPFMainView
{
  [SRDITransient]
  public class PlantStandsWPFMainViewModel : PrintReport_ViewModelBase
  {
    /// <summary>
    /// Injected services that build the printable report model and produce and open the PDF.
    /// </summary>
    private readonly PlantStandReportXMLLoader _plantStandReportXmlLoader;
    private readonly ReportsLauncher _reportsLauncher;
    private PlantStandAddNewReportViewModel plantStandAddNewReportViewModel;
    private PlantStandAddObservationToReportViewModel plantStandAddObservationToReportViewModel;
    private ICommand printCommand;
    private bool isPrinting;

    /// <summary>
    /// Casts the selected row's report to a plant stand report; it reads ReportRowsSelectedItem on
    /// every access.
    /// </summary>
    public PlantStandReport plantStandReport
    {
      get => (PlantStandReport) this.ReportRowsSelectedItem.Report;
    }

    public PlantStandsWPFMainViewModel(
      CropRecordsApp app,
      ClientDeviceUser clientDeviceUser,
      PlantStandReportXMLLoader plantStandReportXMLLoader,
      ReportsLauncher reportsLauncher)
      : base(app, clientDeviceUser)
    {
      this._plantStandReportXmlLoader = plantStandReportXMLLoader;
      this._reportsLauncher = reportsLauncher;
      this.HeaderText = "SWAT Assessment Report";
      // The popup view models are created once here and keep their state between openings.
      this.plantStandAddNewReportViewModel = new PlantStandAddNewReportViewModel();
      this.plantStandAddObservationToReportViewModel = new PlantStandAddObservationToReportViewModel();
    }

    public override Type WPFViewType() => typeof (PlantStandsWPFMainView);

    public ICommand PrintCommand
    {
      get
      {
        return this.printCommand ?? (this.printCommand = new DelegateCommand(new Action(this.PrintReport)));
      }
    }

    public override bool IsPrinting
    {
      get => this.isPrinting;
      set
      {
        this.isPrinting = value;
        this.RaisePropertyChanged(nameof (IsPrinting));
      }
    }

    public void PrintReport()
    {
      // Printing runs on a new task, so loading the report and writing the PDF happen off the
      // calling thread.
      new Task((Action) (() =>
      {
        try
        {
          this.IsPrinting = true;
          // Nothing is printed unless a report is selected and already saved in the database.
          if (this.plantStandReport != null)
          {
            if (((BaseRow) this.plantStandReport).ExistsInDatabase)
            {
              PlantStandReportXML report = this._plantStandReportXmlLoader.LoadReport((IPlantStandReport) this.plantStandReport);
              this._reportsLauncher.PrintAndLaunchPDF((GenericReport) report);
            }
          }
        }
        finally
        {
          // Runs even when loading or printing throws, so IsPrinting always returns to false.
          this.IsPrinting = false;
        }
      })).Start();
    }

    public override void Dispose() => base.Dispose();

    protected override List<PrintReport_ReportRow> GetReports()
    {
      List<PrintReport_ReportRow> list = new List<PrintReport_ReportRow>();
      // Builds one list row per plant stand report of the farm, each with the two columns Crop and
      // ObservationDate. These keys match the attribute keys set in RefreshFieldsOnReportRow.
      foreach (PlantStandReport plantStandReport in Farm_Manager.PlantStandReports(this.farm))
      {
        List<ListColumn> listColumnList = new List<ListColumn>();
        listColumnList.Add(new ListColumn("Crop", string.Empty, "Crop", false, 0, 300, 12));
        listColumnList.Add(new ListColumn("ObservationDate", string.Empty, "Observation Date", false, 0, 150, 12));
        string empty = string.Empty;
        FarmContact farmContact = new FarmContact(this.dbinfo, plantStandReport.FarmContactID);
        // The contact name stays empty when the report's contact row does not exist.
        if (((BaseRow) farmContact).ExistsInDatabase)
          empty = farmContact.Contact.FullName;
        PrintReport_ReportRow row = new PrintReport_ReportRow((ReportBaseRow) plantStandReport, listColumnList, empty);
        this.RefreshFieldsOnReportRow(row);
        list.Add(row);
      }
      return list;
    }

    protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
    {
      // Maps field ID to field name so each field is listed once in ReportFields, while
      // ReportDetailsList still gets one entry per linked observation.
      Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
      // Change events are switched off while the lists are cleared and refilled, then a single
      // reset at the end refreshes the bound views.
      row.ReportDetailsList.RaiseListChangedEvents = false;
      row.ReportFields.RaiseListChangedEvents = false;
      ViewModelBase_Manager.ClearBindingList<object>(row.ReportDetailsList);
      ViewModelBase_Manager.ClearBindingList<string>(row.ReportFields);
      if (row.Report != null)
      {
        foreach (PlantStandReportObservation reportObservation in PlantStandReport_Manager.PlantStandReportObservations((PlantStandReport) row.Report))
        {
          if (!dictionary.ContainsKey(reportObservation.Field.FieldID))
            dictionary.Add(reportObservation.Field.FieldID, reportObservation.Field.FieldName);
          string cropsAndVarietiesString = reportObservation.CropPlanting.CropsAndVarietiesPlantedString();
          // Observation ticks are read as UTC and converted to the farm's local time, then shown
          // as full weekday, short month, two-digit day and four-digit year.
          DateTime farmLocalTime = IFarm_Manager.ToFarmLocalTime(new DateTime(new PlantStandObservation(this.dbinfo, reportObservation.PlantStandObservationID).ObservationDateTicks, DateTimeKind.Utc), (IFarm) this.farm);
          PrintReport_Field printReportField = new PrintReport_Field(reportObservation.Field.FieldName, reportObservation)
          {
            Attributes = {
              {
                "Crop",
                cropsAndVarietiesString
              },
              {
                "ObservationDate",
                farmLocalTime.ToString("dddd MMM dd, yyyy")
              }
            }
          };
          row.ReportDetailsList.Add(printReportField);
        }
      }
      // A natural ordering puts "Field 2" before "Field 10", where a plain string sort would not.
      StringNaturalComparer comparer = new StringNaturalComparer();
      foreach (string str in dictionary.Values.OrderBy<string, object>(x => x, comparer))
        row.ReportFields.Add(str);
      row.ReportDetailsList.RaiseListChangedEvents = true;
      row.ReportDetailsList.ResetBindings();
      row.ReportFields.RaiseListChangedEvents = true;
      row.ReportFields.ResetBindings();
    }

    protected override void CreateReport()
    {
      // Clears the selection before opening the new-report window, so that flow starts without a
      // selected report.
      this.ReportRowsSelectedItem = null;
      this.plantStandAddNewReportViewModel.LoadPlantStandReportObsCriteria(this.App, this.farm, this);
      this.App.DisplayWPFWindow(null, "Select Plant Stand Observation", ResizeMode.CanResizeWithGrip, new PlantStandAddNewReportView(), this.plantStandAddNewReportViewModel, 700, 500);
    }

    /// <summary>
    /// Copying is turned off for these reports, and DuplicateReport does nothing.
    /// </summary>
    public override bool IsCopyable => false;

    protected override void DuplicateReport(ReportBaseRow report)
    {
    }

    public override ICommand AddFieldCommand
    {
      get
      {
        // A new command object is built on each access. It loads the shared observation view model
        // with both panels visible, then opens the selection window.
        return new DelegateCommand((Action) (() =>
        {
          this.plantStandAddObservationToReportViewModel.LoadPlantStandObsForMainWindow(this.App, this, true, true, this.farm);
          this.App.DisplayWPFWindow(null, "Select Plant Stand Observation", ResizeMode.CanResizeWithGrip, new PlantStandAddObservationToReportView(), this.plantStandAddObservationToReportViewModel, 800, 700);
          // The selected row is rebuilt after the window call, so links saved by the popup appear
          // in its details.
          this.RefreshFieldsOnReportRow(this.ReportRowsSelectedItem);
        }));
      }
    }
  }
}
