/*
 * Collects the criteria for a new field scouting report, a date window and whether to list only
 * each planting's most recent observation, and hands them to the observation picker.
 * LoadFieldScoutingReportObsCriteria must run first to store the app, farm and parent that Next
 * forwards. The five option properties act like a radio group: setting one true reconfigures the
 * pickers and the window, while setting one false only notifies. NextCommand passes this instance
 * on, and the picker reads StartDate, EndDate and the most-recent flag from it.
 */
using System;
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingReportWPFMainView;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows;
using CropRecordsClientDB;
using System.Windows.Input;
using CropRecordsWPF;
using CropRecordsPCL.Helper;
using DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddObservationToReport;

namespace DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddNewReport {
  public class FieldScoutingAddNewReportViewModel : ViewModelBase {
    /// <summary>
    /// Set by LoadFieldScoutingReportObsCriteria and forwarded unchanged to the observation picker
    /// in GoToNextLevel; null until that call.
    /// </summary>
    CropRecordsApp app;
    Farm_Desktop farm1;
    FieldScoutingReportsWPFMainViewModel parentFieldScoutingReportsWPFMainViewModel;
    /// <summary>
    /// Created once in the constructor and reused, so each Next reloads the same picker instance
    /// with this view model's current criteria.
    /// </summary>
    FieldScoutingAddObservationToReportViewModel fieldScoutingAddObservationToReportViewModel;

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
    bool buttonEmptyReportChecked;
    public bool ButtonEmptyReportChecked {
      get { return buttonEmptyReportChecked; }
      set {
        buttonEmptyReportChecked = value;
        OnPropertyChanged("ButtonEmptyReportChecked");
        // Only the true case acts: it clears the other four options, whose own setters do nothing
        // when set false, and disables every date picker. StartDate and EndDate keep their
        // previous values.
        if (ButtonEmptyReportChecked) {
          ButtonFieldTodayChecked = false;
          ButtonFieldTodayYesterdayChecked = false;
          ButtonFieldCheckedSinceDate = false;
          ButtonFieldCheckedInDateRange = false;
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
        if (ButtonFieldTodayChecked) {

          SelectedSinceDateEnable = false;
          SelectedFromDateEnable = false;
          SelectedToDateEnable = false;
          // Today runs from the start to the end of the current local day, as CRDateTimeHelper
          // computes them.
          StartDate = CRDateTimeHelper.StartOfDay(DateTime.Now);
          EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);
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
          StartDate = CRDateTimeHelper.StartOfDay(DateTime.Now).AddDays(-1);
          // Yesterday and today: only the start is moved back one day, as in the list view, which
          // spans yesterday and today.
          EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);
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
        if (ButtonFieldCheckedSinceDate) {

          // Only the since-date picker is enabled; the window runs from the picked date as-is, not
          // moved to the start of its day, to the end of today.
          SelectedSinceDateEnable = true;
          SelectedFromDateEnable = false;
          SelectedToDateEnable = false;
          StartDate = SelectedSinceDate;
          EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);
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
          // Both range pickers are enabled; the start is the from-date as picked, while the end is
          // pushed to the end of the to-date so that whole last day is included.
          SelectedFromDateEnable = true;
          SelectedToDateEnable = true;
          SelectedSinceDateEnable = false;
          StartDate = SelectedFromDate;
          EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
        }
      }
    }

    DateTime selectedSinceDate;
    public DateTime SelectedSinceDate {
      get { return selectedSinceDate; }
      set {
        selectedSinceDate = value;
        OnPropertyChanged("SelectedSinceDate");
        // Written whichever option is checked, so editing this picker also moves StartDate while
        // Today is selected.
        StartDate = SelectedSinceDate;
      }
    }
    DateTime selectedFromDate;
    public DateTime SelectedFromDate {
      get { return selectedFromDate; }
      set {
        selectedFromDate = value;
        OnPropertyChanged("SelectedFromDate");
        StartDate = SelectedFromDate;
      }
    }
    DateTime selectedToDate;
    public DateTime SelectedToDate {
      get { return selectedToDate; }
      set {
        selectedToDate = value;
        OnPropertyChanged("SelectedToDate");
        // EndDate becomes the end of the picked day, so a to-date at midday still closes the
        // window at that day's end.
        EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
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
    /// Read by the picker view model: true lists one most-recent observation per scouted planting,
    /// false lists every observation in the window.
    /// </summary>
    bool fieldScoutingMostRecentObsChecked;
    public bool FieldScoutingMostRecentObsChecked {
      get { return fieldScoutingMostRecentObsChecked; }
      set {
        fieldScoutingMostRecentObsChecked = value;
        OnPropertyChanged("FieldScoutingMostRecentObsChecked");
      }
    }

    ICommand nextCommand;
    public ICommand NextCommand {
      get {
        return nextCommand ?? (nextCommand = new DelegateCommand(GoToNextLevel));
      }
    }
    /// <summary>
    /// Closes this criteria window, fills the picker with map-list details shown and options
    /// hidden, then opens it at size 700, 800 with resizing off. Passing this instance tells the
    /// picker's Select to create a new report.
    /// </summary>
    void GoToNextLevel() {
      CloseThisWindow();
      bool maplistDetailVisible = true;
      bool optionDetailVisible = false;

      fieldScoutingAddObservationToReportViewModel.LoadFieldScoutingObservation(app, parentFieldScoutingReportsWPFMainViewModel, maplistDetailVisible, optionDetailVisible, farm1, this);
      app.DisplayWPFWindow(null, "Field Scouting Observations", ResizeMode.NoResize, new DalbeZo.Views.Reports.FieldScoutingReportWPF.FieldScoutingAddObservationToReport.FieldScoutingAddObservationToReportView(), fieldScoutingAddObservationToReportViewModel, 700, 800);
      CloseThisWindow();
    }
    public void CloseThisWindow() {
      CloseParentWindow();
    }
    ICommand cancelCommand;
    public ICommand CancelCommand {
      get {
        return cancelCommand ?? (cancelCommand = new DelegateCommand(CloseThisWindow));

      }
    }
    public FieldScoutingAddNewReportViewModel() {
      fieldScoutingAddObservationToReportViewModel = new FieldScoutingAddObservationToReportViewModel();
    }
    /// <summary>
    /// Must be called before the view is used: it stores the context Next needs and sets defaults.
    /// All three pickers start at the current time converted to UTC, so StartDate ends up at that
    /// instant and EndDate at the end of that day; then the empty-report option is checked and
    /// most-recent-only is turned on.
    /// </summary>
    public void LoadFieldScoutingReportObsCriteria(CropRecordsApp app, Farm_Desktop farm1, FieldScoutingReportsWPFMainViewModel parentFieldScoutingReportsWPFMainViewModel) {
      this.app = app;
      this.farm1 = farm1;
      this.parentFieldScoutingReportsWPFMainViewModel = parentFieldScoutingReportsWPFMainViewModel;
      DateTime dateNow = DateTime.Now.ToUniversalTime();

      SelectedSinceDate = dateNow;
      SelectedFromDate = dateNow;
      SelectedToDate = dateNow;
      SelectedSinceDateEnable = false;
      SelectedFromDateEnable = false;
      SelectedToDateEnable = false;
      ButtonEmptyReportChecked = true;
      FieldScoutingMostRecentObsChecked = true;
    }
  }
}
