/*
 * Lets the user pick plant stand observations for a farm and link them to a plant stand report.
 * One of the two Load methods must run first, because they store the app, the farm, the parent
 * view model and possibly the new-report view model that the rest of the class reads. The
 * radio-button and date-picker setters recompute StartDate and EndDate and reload
 * PlantStandObservationLists. PlantStandMostRcnObsChecked chooses the query: the most recent
 * observation per crop planting, or every observation scouted in the range. SelectCommandPressed
 * saves a PlantStandReportObservation row for each selected item, then closes the window through
 * CancelCommandPressed.
 */
using DalbeZo.Views.Reports.PlantStandAddNewReport;
using DalbeZo.Views.Reports.PlantStandsWPFMainView;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using GeoLibrary.Model;
using System;
using System.ComponentModel;
using System.Windows.Input;

#nullable disable
namespace DalbeZo.Views.Reports.PlantStandAddObservationToReport
{
  public class PlantStandAddObservationToReportViewModel : ViewModelBase
  {
    /// <summary>
    /// Context stored by the Load methods and read later by the list loaders and
    /// SelectCommandPressed; farm1 must be set before any reload runs.
    /// </summary>
    private CropRecordsApp app;
    private PlantStandsWPFMainViewModel parentplantStandsWPFMainViewModel;
    private Farm_Desktop farm1;
    /// <summary>
    /// Non-null only after LoadPlantStandObservation. SelectCommandPressed uses it to choose
    /// between creating a new report and adding to the selected one. LoadPlantStandObsForMainWindow
    /// does not reset it.
    /// </summary>
    private PlantStandAddNewReportViewModel plantStandAddNewReportViewModel;
    private bool mapListDetailVisible;
    private bool optionDetailVisible;
    private System.DateTime startDate;
    private System.DateTime endDate;
    /// <summary>
    /// Backing fields for the date-choice radio buttons; each setter acts only when its button is
    /// set to true.
    /// </summary>
    private bool buttonEmptyReportChecked;
    private bool buttonFieldTodayChecked;
    private bool buttonFieldTodayYesterdayChecked;
    private bool buttonFieldCheckedSinceDate;
    private bool buttonFieldCheckedInDateRange;
    private string displaySinceDate;
    private System.DateTime selectedSinceDate;
    private System.DateTime selectedFromDate;
    private System.DateTime selectedToDate;
    private bool selectedSinceDateEnable;
    private bool selectedFromDateEnable;
    private bool selectedToDateEnable;
    private bool plantStantMostRcnObsChecked;
    private ICommand selectCommand;
    private ICommand cancelCommand;

    /// <summary>
    /// Rebuilt in place (cleared, then refilled) so bindings to the same BindingList instance stay
    /// valid across reloads.
    /// </summary>
    public BindingList<PlantStandObservationDataViewModel> PlantStandObservationLists { get; set; }

    public PlantStandAddObservationToReportViewModel()
    {
      this.PlantStandObservationLists = new BindingList<PlantStandObservationDataViewModel>();
    }

    /// <summary>
    /// Entry point used when a report is being created: it copies the date range from the
    /// new-report view model and loads the list at once. It does not go through the radio-button
    /// setters.
    /// </summary>
    public void LoadPlantStandObservation(
      CropRecordsApp app,
      PlantStandsWPFMainViewModel parentplantStandsWPFMainViewModel,
      bool maplistdtvisible,
      bool optdtlVisible,
      Farm_Desktop farm1,
      PlantStandAddNewReportViewModel plantStandAddNewReportViewModel)
    {
      this.app = app;
      this.parentplantStandsWPFMainViewModel = parentplantStandsWPFMainViewModel;
      this.farm1 = farm1;
      this.plantStandAddNewReportViewModel = plantStandAddNewReportViewModel;
      this.StartDate = plantStandAddNewReportViewModel.StartDate;
      this.EndDate = plantStandAddNewReportViewModel.EndDate;
      this.OptionDetailVisible = optdtlVisible;
      this.MapListDetailVisible = maplistdtvisible;
      // The new-report view model's checkbox decides here between one observation per crop
      // planting and every observation in the range.
      if (plantStandAddNewReportViewModel.PlantStandObsChecked)
        this.LoadPlantStandMostRecentObservationList(this.StartDate, this.EndDate);
      else
        this.LoadAllPlantStandObservationList(this.StartDate, this.EndDate);
    }

    /// <summary>
    /// Entry point used when adding observations to an existing report. Assignment order matters
    /// because several setters reload the list. ButtonFieldTodayChecked = true loads today's
    /// observations using farm1 set just above. Setting PlantStandMostRcnObsChecked reloads again.
    /// The SelectedSinceDate, SelectedFromDate and SelectedToDate setters each reload too. After
    /// the last one, StartDate is the start of today and EndDate is the end of today.
    /// </summary>
    public void LoadPlantStandObsForMainWindow(
      CropRecordsApp app,
      PlantStandsWPFMainViewModel parentplantStandsWPFMainViewModel,
      bool maplistdtvisible,
      bool optdtlVisible,
      Farm_Desktop farm1)
    {
      this.app = app;
      this.parentplantStandsWPFMainViewModel = parentplantStandsWPFMainViewModel;
      this.farm1 = farm1;
      this.ButtonFieldTodayChecked = true;
      this.ButtonFieldTodayYesterdayChecked = false;
      this.ButtonFieldCheckedSinceDate = false;
      this.ButtonFieldCheckedInDateRange = false;
      this.OptionDetailVisible = optdtlVisible;
      this.MapListDetailVisible = maplistdtvisible;
      // The most-recent mode is turned on only when the options panel is shown; otherwise the mode
      // keeps its previous value.
      if (this.OptionDetailVisible)
        this.PlantStandMostRcnObsChecked = true;
      // The picker enables are cleared last, because setting the picker dates does not touch them.
      System.DateTime now = System.DateTime.Now;
      this.SelectedSinceDate = CRDateTimeHelper.StartOfDay(now);
      this.SelectedFromDate = CRDateTimeHelper.StartOfDay(now);
      this.SelectedToDate = CRDateTimeHelper.EndOfDay(now);
      this.SelectedSinceDateEnable = false;
      this.SelectedFromDateEnable = false;
      this.SelectedToDateEnable = false;
    }

    /// <summary>
    /// Called by every setter that changes the range or the mode, so the list always follows the
    /// current choice.
    /// </summary>
    public void LoadPlantStandObslistWithSelection(System.DateTime startDate, System.DateTime endDate)
    {
      if (this.PlantStandMostRcnObsChecked)
        this.LoadPlantStandMostRecentObservationList(startDate, endDate);
      else
        this.LoadAllPlantStandObservationList(startDate, endDate);
    }

    /// <summary>
    /// Yields one row per crop planting checked for plant stands in the range, showing that
    /// planting's newest observation rather than every observation.
    /// </summary>
    public void LoadPlantStandMostRecentObservationList(System.DateTime startDate, System.DateTime endDate)
    {
      // Cleared first so repeated reloads replace the rows instead of appending duplicates.
      this.PlantStandObservationLists.Clear();
      foreach (CropPlanting cropPlanting in Farm_Manager.GetCropPlantingsCheckedForPlantStandsInDateRange(this.farm1, startDate, endDate))
      {
        PlantStandObservation standObservation = CropPlantingManager.MostRecentPlantStandObservation(cropPlanting);
        PlantStandObservationDataViewModel standObservationDataViewModel = new PlantStandObservationDataViewModel();
        standObservationDataViewModel.LoadPlantStandObsCheckedList(standObservation, this.farm1, this.parentplantStandsWPFMainViewModel);
        this.PlantStandObservationLists.Add(standObservationDataViewModel);
      }
    }

    /// <summary>
    /// Yields one row per observation scouted in the range, so a crop planting can appear several
    /// times.
    /// </summary>
    public void LoadAllPlantStandObservationList(
      System.DateTime startDate,
      System.DateTime endDate)
    {
      this.PlantStandObservationLists.Clear();
      // The query reads the StartDate and EndDate properties, not the parameters. Every caller in
      // this file passes those same values, so callers must set the properties first.
      foreach (System.Guid observationsScoutedInDateRange in Farm_Manager.GetPlantStandObservationsScoutedInDateRange(this.farm1, this.StartDate, this.EndDate))
      {
        // Each returned ID is loaded as a full observation row from the farm's database
        // connection.
        PlantStandObservation standObservation = new PlantStandObservation(((BaseRow) this.farm1).DBInfo, observationsScoutedInDateRange);
        PlantStandObservationDataViewModel standObservationDataViewModel = new PlantStandObservationDataViewModel();
        standObservationDataViewModel.LoadPlantStandObsCheckedList(standObservation, this.farm1, this.parentplantStandsWPFMainViewModel);
        this.PlantStandObservationLists.Add(standObservationDataViewModel);
      }
    }

    public bool MapListDetailVisible
    {
      get => this.mapListDetailVisible;
      set
      {
        this.mapListDetailVisible = value;
        this.OnPropertyChanged(nameof (MapListDetailVisible));
      }
    }

    public bool OptionDetailVisible
    {
      get => this.optionDetailVisible;
      set
      {
        this.optionDetailVisible = value;
        this.OnPropertyChanged(nameof (OptionDetailVisible));
      }
    }

    public System.DateTime StartDate
    {
      get => this.startDate;
      set
      {
        this.startDate = value;
        this.OnPropertyChanged(nameof (StartDate));
      }
    }

    public System.DateTime EndDate
    {
      get => this.endDate;
      set
      {
        this.endDate = value;
        this.OnPropertyChanged(nameof (EndDate));
      }
    }

    public bool ButtonEmptyReportChecked
    {
      get => this.buttonEmptyReportChecked;
      set
      {
        this.buttonEmptyReportChecked = value;
        this.OnPropertyChanged(nameof (ButtonEmptyReportChecked));
        // Unchecking returns early, so the picker enables are left as they were.
        if (!this.ButtonEmptyReportChecked)
          return;
        this.SelectedSinceDateEnable = false;
        this.SelectedFromDateEnable = false;
        this.SelectedToDateEnable = false;
      }
    }

    public bool ButtonFieldTodayChecked
    {
      get => this.buttonFieldTodayChecked;
      set
      {
        this.buttonFieldTodayChecked = value;
        this.OnPropertyChanged(nameof (ButtonFieldTodayChecked));
        // Only the true transition does the work; unchecking leaves the dates and the list
        // unchanged.
        if (!this.ButtonFieldTodayChecked)
          return;
        this.SelectedSinceDateEnable = false;
        this.SelectedFromDateEnable = false;
        this.SelectedToDateEnable = false;
        // The range covers all of today, from StartOfDay to EndOfDay of the current time.
        System.DateTime now = System.DateTime.Now;
        this.StartDate = CRDateTimeHelper.StartOfDay(now);
        this.EndDate = CRDateTimeHelper.EndOfDay(now);
        this.LoadPlantStandObslistWithSelection(this.StartDate, this.EndDate);
      }
    }

    public bool ButtonFieldTodayYesterdayChecked
    {
      get => this.buttonFieldTodayYesterdayChecked;
      set
      {
        this.buttonFieldTodayYesterdayChecked = value;
        this.OnPropertyChanged(nameof (ButtonFieldTodayYesterdayChecked));
        if (!this.ButtonFieldTodayYesterdayChecked)
          return;
        this.SelectedSinceDateEnable = false;
        this.SelectedFromDateEnable = false;
        this.SelectedToDateEnable = false;
        System.DateTime now = System.DateTime.Now;
        // The start is moved back one day, so with the clock at 14:00 the range runs from 00:00
        // yesterday to the end of today.
        this.StartDate = CRDateTimeHelper.StartOfDay(now).AddDays(-1.0);
        this.EndDate = CRDateTimeHelper.EndOfDay(now);
        this.LoadPlantStandObslistWithSelection(this.StartDate, this.EndDate);
      }
    }

    /// <summary>
    /// Enables only the since-date picker and does not reload; the reload happens when
    /// SelectedSinceDate changes.
    /// </summary>
    public bool ButtonFieldCheckedSinceDate
    {
      get => this.buttonFieldCheckedSinceDate;
      set
      {
        this.buttonFieldCheckedSinceDate = value;
        this.OnPropertyChanged(nameof (ButtonFieldCheckedSinceDate));
        if (!this.ButtonFieldCheckedSinceDate)
          return;
        this.SelectedSinceDateEnable = true;
        this.SelectedFromDateEnable = false;
        this.SelectedToDateEnable = false;
      }
    }

    /// <summary>
    /// Enables the from and to pickers; the list reloads when either date changes.
    /// </summary>
    public bool ButtonFieldCheckedInDateRange
    {
      get => this.buttonFieldCheckedInDateRange;
      set
      {
        this.buttonFieldCheckedInDateRange = value;
        this.OnPropertyChanged(nameof (ButtonFieldCheckedInDateRange));
        if (!this.ButtonFieldCheckedInDateRange)
          return;
        this.SelectedFromDateEnable = true;
        this.SelectedToDateEnable = true;
        this.SelectedSinceDateEnable = false;
      }
    }

    public string DisplaySinceDate
    {
      get => this.displaySinceDate;
      set
      {
        this.displaySinceDate = value;
        this.OnPropertyChanged(nameof (DisplaySinceDate));
      }
    }

    public System.DateTime SelectedSinceDate
    {
      get => this.selectedSinceDate;
      set
      {
        this.selectedSinceDate = value;
        this.OnPropertyChanged(nameof (SelectedSinceDate));
        // The range runs from the chosen date to the end of today. For example, picking the start
        // of a day three days back covers four calendar days.
        this.StartDate = this.SelectedSinceDate;
        this.EndDate = CRDateTimeHelper.EndOfDay(System.DateTime.Now);
        this.LoadPlantStandObslistWithSelection(this.StartDate, this.EndDate);
      }
    }

    public System.DateTime SelectedFromDate
    {
      get => this.selectedFromDate;
      set
      {
        this.selectedFromDate = value;
        this.OnPropertyChanged(nameof (SelectedFromDate));
        this.StartDate = this.SelectedFromDate;
        // Pairs the new start with the current to-date, stretched to the end of that day so the
        // last day counts in full.
        this.EndDate = CRDateTimeHelper.EndOfDay(this.SelectedToDate);
        this.LoadPlantStandObslistWithSelection(this.StartDate, this.EndDate);
      }
    }

    public System.DateTime SelectedToDate
    {
      get => this.selectedToDate;
      set
      {
        this.selectedToDate = value;
        this.OnPropertyChanged(nameof (SelectedToDate));
        // Mirrors SelectedFromDate, so changing either end of the range gives the same StartDate
        // and EndDate.
        this.StartDate = this.SelectedFromDate;
        this.EndDate = CRDateTimeHelper.EndOfDay(this.SelectedToDate);
        this.LoadPlantStandObslistWithSelection(this.StartDate, this.EndDate);
      }
    }

    public bool SelectedSinceDateEnable
    {
      get => this.selectedSinceDateEnable;
      set
      {
        this.selectedSinceDateEnable = value;
        this.OnPropertyChanged(nameof (SelectedSinceDateEnable));
      }
    }

    public bool SelectedFromDateEnable
    {
      get => this.selectedFromDateEnable;
      set
      {
        this.selectedFromDateEnable = value;
        this.OnPropertyChanged(nameof (SelectedFromDateEnable));
      }
    }

    public bool SelectedToDateEnable
    {
      get => this.selectedToDateEnable;
      set
      {
        this.selectedToDateEnable = value;
        this.OnPropertyChanged(nameof (SelectedToDateEnable));
      }
    }

    public bool PlantStandMostRcnObsChecked
    {
      get => this.plantStantMostRcnObsChecked;
      set
      {
        this.plantStantMostRcnObsChecked = value;
        this.OnPropertyChanged(nameof (PlantStandMostRcnObsChecked));
        // Switching between most-recent and all observations reloads with the range already in
        // place.
        this.LoadPlantStandObslistWithSelection(this.StartDate, this.EndDate);
      }
    }

    public ICommand SelectCommand
    {
      get
      {
        // The command is created on first access and cached, so bindings always get the same
        // instance.
        return this.selectCommand ?? (this.selectCommand = new DelegateCommand(new Action(this.SelectCommandPressed)));
      }
    }

    /// <summary>
    /// The farm contact comes from the app's navigation state, not from this view model. Rows are
    /// written only for items whose PlantStandObsIsSelected is true; if nothing is selected, no
    /// link rows are written.
    /// </summary>
    public void SelectCommandPressed()
    {
      DBInfo dbinfo = this.app.NavigationState.dbinfo;
      System.Guid farmContactID = this.app.NavigationState.FarmContactID;
      FarmContact farmContact = new FarmContact(this.app.NavigationState.dbinfo, farmContactID);
      // A new-report view model means a new report is being built, so a fresh report row is
      // created and saved. Otherwise the observations attach to the report selected in the parent
      // view.
      if (this.plantStandAddNewReportViewModel != null)
      {
        PlantStandReport plantStandReport = new PlantStandReport(dbinfo);
        ((ReportBaseRow) plantStandReport).FarmID = this.farm1.FarmID;
        plantStandReport.FarmContactID = farmContact.FarmContactID;
        // The report is stamped with the current local time in ticks.
        plantStandReport.ReportDateTicks = System.DateTime.Now.Ticks;
        ((ReportBaseRow) plantStandReport).Save();
        // The report is saved before this loop, and its PlantStandReportID is then copied onto
        // each link row.
        foreach (PlantStandObservationDataViewModel standObservationDataViewModel in this.PlantStandObservationLists)
        {
          // Each link row stores the report, the observation and that observation's field and crop
          // planting IDs.
          if (standObservationDataViewModel.PlantStandObsIsSelected)
          {
            PlantStandReportObservation reportObservation = new PlantStandReportObservation(dbinfo);
            reportObservation.PlantStandReportID = plantStandReport.PlantStandReportID;
            reportObservation.PlantStandObservationID = standObservationDataViewModel.plantStandObservation.PlantStandObservationID;
            reportObservation.FieldID = standObservationDataViewModel.plantStandObservation.FieldID;
            reportObservation.CropPlantingID = standObservationDataViewModel.plantStandObservation.CropPlantingID;
            reportObservation.Save();
          }
        }
      }
      else
      {
        // Here the parent's ReportRowsSelectedItem must hold a plant stand report, because its ID
        // is read once for every selected item.
        foreach (PlantStandObservationDataViewModel standObservationDataViewModel in this.PlantStandObservationLists)
        {
          if (standObservationDataViewModel.PlantStandObsIsSelected)
          {
            PlantStandReportObservation reportObservation = new PlantStandReportObservation(dbinfo);
            reportObservation.PlantStandReportID = ((PlantStandReport) this.parentplantStandsWPFMainViewModel.ReportRowsSelectedItem.Report).PlantStandReportID;
            reportObservation.PlantStandObservationID = standObservationDataViewModel.plantStandObservation.PlantStandObservationID;
            reportObservation.FieldID = standObservationDataViewModel.plantStandObservation.FieldID;
            reportObservation.CropPlantingID = standObservationDataViewModel.plantStandObservation.CropPlantingID;
            reportObservation.Save();
          }
        }
      }
      // Selecting reuses the cancel path, so both buttons end with the pickers disabled and the
      // window closed.
      this.CancelCommandPressed();
    }

    public ICommand CancelCommand
    {
      get
      {
        return this.cancelCommand ?? (this.cancelCommand = new DelegateCommand(new Action(this.CancelCommandPressed)));
      }
    }

    /// <summary>
    /// Disables all date pickers before closing, so the next opening starts with them off until a
    /// Load method or a radio button turns them on.
    /// </summary>
    public void CancelCommandPressed()
    {
      this.SelectedSinceDateEnable = false;
      this.SelectedFromDateEnable = false;
      this.SelectedToDateEnable = false;
      this.CloseParentWindow();
    }
  }
}
