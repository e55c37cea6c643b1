/*
 * Lists weed observations for a date window as selectable rows and saves the checked ones into a
 * field scouting report. LoadFieldScoutingObservation, used from the new-report criteria window,
 * copies that window's dates and mode and remembers it, so Select creates a new report;
 * LoadFieldScoutingObservationForMainWindow leaves that reference null, so Select appends to the
 * report held by the parent view. Date and mode setters reload the list at once through
 * LoadFieldScoutingObslistWithSelection, so farm1 must be assigned before any of them runs. Each
 * row is a FieldScoutingObservationDataViewModel that decides its own checked state.
 */
using System;
using CropRecordsClientDB;
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingReportWPFMainView;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using CropRecordsPCL.Helper;
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddNewReport;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddObservationToReport {
  public class FieldScoutingAddObservationToReportViewModel : ViewModelBase {
    CropRecordsApp app;
    FieldScoutingReportsWPFMainViewModel parentFieldScoutingReportsWPFMainViewModel;
    Farm_Desktop farm1;
    /// <summary>
    /// Non-null only after LoadFieldScoutingObservation; SelectCommandPressed uses it to choose
    /// between creating a new report and appending to the parent's report.
    /// </summary>
    FieldScoutingAddNewReportViewModel fieldScoutingAddNewReportViewModel;
    bool mapListDetailVisible;
    /// <summary>
    /// Bound rows; every load clears and refills this same list instance rather than replacing it.
    /// </summary>
    public BindingList<FieldScoutingObservationDataViewModel> FieldScoutingObservationLists { get; set; }

    public FieldScoutingAddObservationToReportViewModel() {
      FieldScoutingObservationLists = new BindingList<FieldScoutingObservationDataViewModel>();
    }

    public void LoadFieldScoutingObservation(CropRecordsApp app, FieldScoutingReportsWPFMainViewModel parentFieldScoutingReportsWPFMainViewModel, bool maplistDetailVisible, bool optionDetailVisible, Farm_Desktop farm1, FieldScoutingAddNewReportViewModel fieldScoutingAddNewReportViewModel) {
      this.app = app;
      this.parentFieldScoutingReportsWPFMainViewModel = parentFieldScoutingReportsWPFMainViewModel;
      this.farm1 = farm1;
      this.fieldScoutingAddNewReportViewModel = fieldScoutingAddNewReportViewModel;

      // Copies the criteria through the plain StartDate and EndDate properties, which do not
      // reload, so exactly one load runs below.
      StartDate = fieldScoutingAddNewReportViewModel.StartDate;
      EndDate = fieldScoutingAddNewReportViewModel.EndDate;
      OptionDetailVisible = optionDetailVisible;
      MapListDetailVisible = maplistDetailVisible;

      // Mirrors LoadFieldScoutingObslistWithSelection but reads the criteria window's flag,
      // because this view model's own most-recent flag is not set by this method.
      if (fieldScoutingAddNewReportViewModel.FieldScoutingMostRecentObsChecked) {
        LoadFieldScoutingMostRecentObservationList(StartDate, EndDate);
      }
      else {
        LoadAllFieldScoutingObservationList(StartDate, EndDate);
      }

    }
    /// <summary>
    /// Main-window entry: the context fields are assigned first because setting
    /// ButtonFieldTodayChecked true immediately loads today's observations using farm1. The
    /// most-recent flag is only turned on when the options are visible; otherwise it keeps whatever
    /// value it had, false for a new instance.
    /// </summary>
    public void LoadFieldScoutingObservationForMainWindow(CropRecordsApp app, FieldScoutingReportsWPFMainViewModel parentFieldScoutingReportsWPFMainViewModel, bool maplistDetailVisible, bool optionDetailVisible, Farm_Desktop farm1) {
      this.app = app;
      this.parentFieldScoutingReportsWPFMainViewModel = parentFieldScoutingReportsWPFMainViewModel;
      this.farm1 = farm1;
      ButtonFieldTodayChecked = true;
      ButtonFieldTodayYesterdayChecked = false;
      ButtonFieldCheckedSinceDate = false;
      ButtonFieldCheckedInDateRange = false;
      OptionDetailVisible = optionDetailVisible;
      MapListDetailVisible = maplistDetailVisible;
      if (OptionDetailVisible) {
        FieldScoutingMostRcnObsChecked = true;

      }
      // Each of the three picker setters reloads the list, so this block triggers three more
      // loads; after the last one the window starts at the start of today and ends at the end of
      // the to-date set here.
      DateTime date = DateTime.Now;
      SelectedSinceDate = CRDateTimeHelper.StartOfDay(date);
      SelectedFromDate = CRDateTimeHelper.StartOfDay(date);
      SelectedToDate = CRDateTimeHelper.EndOfDay(date);
      SelectedSinceDateEnable = false;
      SelectedFromDateEnable = false;
      SelectedToDateEnable = false;
    }
    /// <summary>
    /// The two parameters are not read; the loaders use the StartDate and EndDate properties, which
    /// every caller sets just before calling. FieldScoutingMostRcnObsChecked chooses one row per
    /// scouted planting versus one row per observation.
    /// </summary>
    public void LoadFieldScoutingObslistWithSelection(DateTime startDate, DateTime endDate) {
      if (FieldScoutingMostRcnObsChecked) {
        LoadFieldScoutingMostRecentObservationList(StartDate, EndDate);
      }
      else {
        LoadAllFieldScoutingObservationList(StartDate, EndDate);
      }
    }
    /// <summary>
    /// One row per crop planting scouted in the window, showing that planting's most recent weed
    /// observation as returned by CropPlantingManager. Each row checks itself against the parent's
    /// selected report to mark ones already added.
    /// </summary>
    void LoadFieldScoutingMostRecentObservationList(DateTime startDate, DateTime endDate) {
      FieldScoutingObservationLists.Clear();
      var fieldScoutingMostRecentWeedObservationList = Farm_Manager.GetCropPlantingsScoutedInDateRange(farm1, StartDate, EndDate);
      foreach (CropPlanting mostRecentWeedObservation in fieldScoutingMostRecentWeedObservationList) {
        var mostRecentlyScoutedObservation = CropPlantingManager.MostRecentWeedObservation(mostRecentWeedObservation);
        FieldScoutingObservationDataViewModel fieldScoutingObsData = new FieldScoutingObservationDataViewModel();
        fieldScoutingObsData.LoadFieldScoutingObsCheckedList(mostRecentlyScoutedObservation, farm1, parentFieldScoutingReportsWPFMainViewModel);
        FieldScoutingObservationLists.Add(fieldScoutingObsData);
      }
    }
    /// <summary>
    /// One row per weed observation ID in the window; each observation is loaded from the farm's
    /// database by its ID before its row is built.
    /// </summary>
    void LoadAllFieldScoutingObservationList(DateTime startDate, DateTime endDate) {
      FieldScoutingObservationLists.Clear();
      var fieldScoutingAllWeedObservationList = Farm_Manager.GetWeedObservationsScoutedInDateRange(farm1, StartDate, EndDate);
      foreach (Guid WeedObservationID in fieldScoutingAllWeedObservationList) {
        WeedObservation weedObservation = new WeedObservation(farm1.DBInfo, WeedObservationID);

        FieldScoutingObservationDataViewModel fieldScoutingObsData = new FieldScoutingObservationDataViewModel();
        fieldScoutingObsData.LoadFieldScoutingObsCheckedList(weedObservation, farm1, parentFieldScoutingReportsWPFMainViewModel);
        FieldScoutingObservationLists.Add(fieldScoutingObsData);
      }
    }

    public bool MapListDetailVisible {
      get { return mapListDetailVisible; }
      set {
        mapListDetailVisible = value;
        OnPropertyChanged("MapListDetailVisible");
      }
    }
    bool optionDetailVisible;
    public bool OptionDetailVisible {
      get { return optionDetailVisible; }
      set {
        optionDetailVisible = value;
        OnPropertyChanged("OptionDetailVisible");
      }
    }

    DateTime startDate;
    public DateTime StartDate {
      get { return startDate; }
      set {
        startDate = value;
        OnPropertyChanged("StartDate");
      }
    }
    DateTime endDate;
    public DateTime EndDate {
      get { return endDate; }
      set {
        endDate = value;
        OnPropertyChanged("EndDate");
      }
    }

    /// <summary>
    /// Unlike the criteria window, this only disables the pickers; it leaves the other options and
    /// the list unchanged.
    /// </summary>
    bool buttonEmptyReportChecked;
    public bool ButtonEmptyReportChecked {
      get { return buttonEmptyReportChecked; }
      set {
        buttonEmptyReportChecked = value;
        OnPropertyChanged("ButtonEmptyReportChecked");
        if (ButtonEmptyReportChecked) {


          SelectedSinceDateEnable = false;
          SelectedFromDateEnable = false;
          SelectedToDateEnable = false;
        }
      }
    }
    bool buttonFieldTodayChecked;
    public bool ButtonFieldTodayChecked {
      get { return buttonFieldTodayChecked; }
      set {
        buttonFieldTodayChecked = value;
        OnPropertyChanged("ButtonFieldTodayChecked");
        // Today and today-plus-yesterday set the window and reload at once; for the latter only
        // the start moves back one day.
        if (ButtonFieldTodayChecked) {

          SelectedSinceDateEnable = false;
          SelectedFromDateEnable = false;
          SelectedToDateEnable = false;
          DateTime todayDate = DateTime.Now;
          StartDate = CRDateTimeHelper.StartOfDay(todayDate);
          EndDate = CRDateTimeHelper.EndOfDay(todayDate);
          LoadFieldScoutingObslistWithSelection(StartDate, EndDate);
        }
      }
    }
    bool buttonFieldTodayYesterdayChecked;
    public bool ButtonFieldTodayYesterdayChecked {
      get { return buttonFieldTodayYesterdayChecked; }
      set {
        buttonFieldTodayYesterdayChecked = value;
        OnPropertyChanged("ButtonFieldTodayYesterdayChecked");
        if (ButtonFieldTodayYesterdayChecked) {

          SelectedSinceDateEnable = false;
          SelectedFromDateEnable = false;
          SelectedToDateEnable = false;
          DateTime todayDate = DateTime.Now;
          StartDate = CRDateTimeHelper.StartOfDay(todayDate).AddDays(-1);
          EndDate = CRDateTimeHelper.EndOfDay(todayDate);
          LoadFieldScoutingObslistWithSelection(StartDate, EndDate);
        }
      }
    }
    bool buttonFieldCheckedSinceDate;
    public bool ButtonFieldCheckedSinceDate {
      get {
        return buttonFieldCheckedSinceDate;
      }
      set {
        buttonFieldCheckedSinceDate = value;
        OnPropertyChanged("ButtonFieldCheckedSinceDate");
        // Since-date and date-range options only enable their pickers; the list reloads when a
        // picker value changes, not when the option is chosen.
        if (ButtonFieldCheckedSinceDate) {

          SelectedSinceDateEnable = true;
          SelectedFromDateEnable = false;
          SelectedToDateEnable = false;
        }
      }
    }

    bool buttonFieldCheckedInDateRange;
    public bool ButtonFieldCheckedInDateRange {
      get {
        return buttonFieldCheckedInDateRange;
      }
      set {
        buttonFieldCheckedInDateRange = value;
        OnPropertyChanged("ButtonFieldCheckedInDateRange");
        if (ButtonFieldCheckedInDateRange) {
          SelectedFromDateEnable = true;
          SelectedToDateEnable = true;
          SelectedSinceDateEnable = false;
        }
      }
    }
    string displaySinceDate;
    public string DisplaySinceDate {
      get { return displaySinceDate; }
      set {
        displaySinceDate = value;
        OnPropertyChanged("DisplaySinceDate");
      }
    }
    DateTime selectedSinceDate;
    /// <summary>
    /// Since-date window: the picked date as-is through the end of today, then a reload. Like the
    /// other picker setters, it acts whichever option is checked.
    /// </summary>
    public DateTime SelectedSinceDate {
      get { return selectedSinceDate; }
      set {
        selectedSinceDate = value;
        OnPropertyChanged("SelectedSinceDate");
        StartDate = SelectedSinceDate;
        EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);
        LoadFieldScoutingObslistWithSelection(StartDate, EndDate);
      }
    }
    DateTime selectedFromDate;
    /// <summary>
    /// The end stays at the end of whatever SelectedToDate currently holds.
    /// </summary>
    public DateTime SelectedFromDate {
      get { return selectedFromDate; }
      set {
        selectedFromDate = value;
        OnPropertyChanged("SelectedFromDate");
        StartDate = SelectedFromDate;
        EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
        LoadFieldScoutingObslistWithSelection(StartDate, EndDate);
      }
    }
    DateTime selectedToDate;
    /// <summary>
    /// Re-reads the from-date for the start, so after either range picker changes, the window runs
    /// from the from-date to the end of the to-date.
    /// </summary>
    public DateTime SelectedToDate {
      get { return selectedToDate; }
      set {
        selectedToDate = value;
        OnPropertyChanged("SelectedToDate");
        StartDate = SelectedFromDate;
        EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
        LoadFieldScoutingObslistWithSelection(StartDate, EndDate);
      }
    }

    bool selectedSinceDateEnable;
    public bool SelectedSinceDateEnable {
      get { return selectedSinceDateEnable; }
      set {
        selectedSinceDateEnable = value;
        OnPropertyChanged("SelectedSinceDateEnable");
      }
    }
    bool selectedFromDateEnable;
    public bool SelectedFromDateEnable {
      get { return selectedFromDateEnable; }
      set {
        selectedFromDateEnable = value;
        OnPropertyChanged("SelectedFromDateEnable");
      }
    }
    bool selectedToDateEnable;
    public bool SelectedToDateEnable {
      get { return selectedToDateEnable; }
      set {
        selectedToDateEnable = value;
        OnPropertyChanged("SelectedToDateEnable");
      }
    }

    /// <summary>
    /// Every set reloads, including setting false, which switches the list to all observations in
    /// the current window.
    /// </summary>
    bool fieldScoutingMostRcnObsChecked;
    public bool FieldScoutingMostRcnObsChecked {
      get { return fieldScoutingMostRcnObsChecked; }
      set {
        fieldScoutingMostRcnObsChecked = value;
        OnPropertyChanged("FieldScoutingMostRcnObsChecked");
        LoadFieldScoutingObslistWithSelection(StartDate, EndDate);
      }
    }

    ICommand selectCommand;
    public ICommand SelectCommand {
      get {
        return selectCommand ?? (selectCommand = new DelegateCommand(SelectCommandPressed));
      }
    }
    /// <summary>
    /// The creator is the farm contact from the app's navigation state. On the new-report path the
    /// report is saved first so its ID exists for the child rows, and it is saved even when no row
    /// is checked. Otherwise rows attach to the parent's fieldscoutingreport. Only checked rows are
    /// stored, each linking report, observation, field and crop planting; rows marked Already Added
    /// start unchecked with the box disabled, so they are skipped.
    /// </summary>
    public void SelectCommandPressed() {
      var dbinfo = app.NavigationState.dbinfo;
      Guid farmContactID = app.NavigationState.FarmContactID;
      FarmContact FarmContact = new FarmContact(app.NavigationState.dbinfo, farmContactID);
      if (fieldScoutingAddNewReportViewModel != null) {
        FieldScoutingReport fieldScoutingReport = new FieldScoutingReport(dbinfo);
        fieldScoutingReport.FarmID = farm1.FarmID;
        fieldScoutingReport.CreatedByFarmContactID = FarmContact.FarmContactID;
        fieldScoutingReport.ReportDate = DateTime.Now;
        fieldScoutingReport.Save();

        foreach (var fieldScoutingData in FieldScoutingObservationLists) {
          if (fieldScoutingData.FieldScoutingObsIsSelected) {
            FieldScoutingReportField fieldReportField = new FieldScoutingReportField(dbinfo);
            fieldReportField.FieldScoutingReportID = fieldScoutingReport.FieldScoutingReportID;
            fieldReportField.WeedObservationID = fieldScoutingData.weedObservation.WeedObservationID;
            fieldReportField.FieldID = fieldScoutingData.weedObservation.FieldID;
            fieldReportField.CropPlantingID = fieldScoutingData.weedObservation.CropPlantingID;
            fieldReportField.Save();
          }
        }
      }
      else {
        foreach (var fieldScoutingData in FieldScoutingObservationLists) {
          if (fieldScoutingData.FieldScoutingObsIsSelected) {
            FieldScoutingReportField fieldReportField = new FieldScoutingReportField(dbinfo);
            fieldReportField.FieldScoutingReportID = parentFieldScoutingReportsWPFMainViewModel.fieldscoutingreport.FieldScoutingReportID;
            fieldReportField.WeedObservationID = fieldScoutingData.weedObservation.WeedObservationID;
            fieldReportField.FieldID = fieldScoutingData.weedObservation.FieldID;
            fieldReportField.CropPlantingID = fieldScoutingData.weedObservation.CropPlantingID;
            fieldReportField.Save();
          }
        }
      }
      // Closing goes through CancelCommandPressed so the pickers are disabled the same way as on
      // cancel.
      CancelCommandPressed();
    }
    ICommand cancelCommand;
    public ICommand CancelCommand {
      get {
        return cancelCommand ?? (cancelCommand = new DelegateCommand(CancelCommandPressed));
      }
    }
    /// <summary>
    /// Disables all pickers before closing; the loaded list and the stored context stay on the
    /// instance.
    /// </summary>
    public void CancelCommandPressed() {
      SelectedSinceDateEnable = false;
      SelectedFromDateEnable = false;
      SelectedToDateEnable = false;
      CloseParentWindow();
    }
  }
}
