/*
 * Holds the date window and the observation flag for a new plant stand report, and hands them on
 * when the user presses Next. Every setter of a picked date or a window flag rewrites StartDate
 * and EndDate, so the window is always current when Next runs. LoadPlantStandReportObsCriteria
 * must run first, because it supplies the app, farm and parent view model that GoToNextLevel
 * relies on. Next closes this window, loads the observation list view model with this criteria
 * object, and shows the list in a new window. Cancel only closes the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using DalbeZo.Views.Reports.PlantStandAddObservationToReport;
using DalbeZo.Views.Reports.PlantStandsWPFMainView;

namespace DalbeZo.Views.Reports.PlantStandAddNewReport
{
  /// <summary>
  /// First step of a new SWAT assessment report: the date window and the most-recent-only flag,
  /// then Next opens the observation list, whose Select creates the report.
  /// </summary>
  public class PlantStandAddNewReportViewModel : ViewModelBase
  {
    /// <summary>
    /// These three are set only by LoadPlantStandReportObsCriteria, and GoToNextLevel calls into
    /// app, so that load has to come before NextCommand runs.
    /// </summary>
    CropRecordsApp app;
    Farm_Desktop farm1;
    PlantStandsWPFMainViewModel parentplantStandsWPFMainViewModel;
    /// <summary>
    /// One list view model is made with this object and reused on every Next, so a second Next
    /// reloads the same instance.
    /// </summary>
    readonly PlantStandAddObservationToReportViewModel plantStandAddObservationToReportViewModel = new PlantStandAddObservationToReportViewModel();

    /// <summary>
    /// These hold the window that goes to the observation list. They are plain auto properties that
    /// raise no change notice, and only the setters below write them.
    /// </summary>
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }

    bool plantStandObsChecked;
    public bool PlantStandObsChecked {
      get { return plantStandObsChecked; }
      set { plantStandObsChecked = value; OnPropertyChanged("PlantStandObsChecked"); }
    }

    bool buttonFieldTodayChecked;
    public bool ButtonFieldTodayChecked {
      get { return buttonFieldTodayChecked; }
      set {
        buttonFieldTodayChecked = value;
        OnPropertyChanged("ButtonFieldTodayChecked");
        // Only a true value moves the window. Clearing the flag leaves StartDate and EndDate as
        // they were.
        if (value) {
          StartDate = CRDateTimeHelper.StartOfDay(DateTime.Now);
          EndDate = CRDateTimeHelper.EndOfDay(DateTime.Now);
        }
      }
    }

    bool buttonFieldCheckedInDateRange;
    public bool ButtonFieldCheckedInDateRange {
      get { return buttonFieldCheckedInDateRange; }
      set {
        buttonFieldCheckedInDateRange = value;
        OnPropertyChanged("ButtonFieldCheckedInDateRange");
        // This rebuilds the window from the two picked dates, so switching back from Today
        // restores the range the pickers still hold.
        if (value) {
          StartDate = SelectedFromDate;
          EndDate = CRDateTimeHelper.EndOfDay(SelectedToDate);
        }
      }
    }

    DateTime selectedFromDate;
    public DateTime SelectedFromDate {
      get { return selectedFromDate; }
      // Picking a date moves StartDate at once, whichever flag is set.
      set { selectedFromDate = value; OnPropertyChanged("SelectedFromDate"); StartDate = CRDateTimeHelper.StartOfDay(value); }
    }

    DateTime selectedToDate;
    public DateTime SelectedToDate {
      get { return selectedToDate; }
      set { selectedToDate = value; OnPropertyChanged("SelectedToDate"); EndDate = CRDateTimeHelper.EndOfDay(value); }
    }

    ICommand nextCommand;
    public ICommand NextCommand {
      // The command is created on first read and the same instance is returned afterwards.
      get { return nextCommand ?? (nextCommand = new DelegateCommand(GoToNextLevel)); }
    }

    void GoToNextLevel() {
      // The criteria window closes first. Then the list is loaded, with this object passed as its
      // criteria, and shown in a resizable 800 by 700 window.
      CloseParentWindow();
      plantStandAddObservationToReportViewModel.LoadPlantStandObservation(app, parentplantStandsWPFMainViewModel, true, false, farm1, this);
      app.DisplayWPFWindow(null, "Plant Stand Observations", ResizeMode.CanResizeWithGrip, new PlantStandAddObservationToReportView(), plantStandAddObservationToReportViewModel, 800, 700);
    }

    ICommand cancelCommand;
    public ICommand CancelCommand {
      get { return cancelCommand ?? (cancelCommand = new DelegateCommand(CloseParentWindow)); }
    }

    /// <summary>
    /// Starts on today's window with the most recent observation per planting.
    /// </summary>
    public void LoadPlantStandReportObsCriteria(CropRecordsApp app, Farm_Desktop farm1, PlantStandsWPFMainViewModel parentplantStandsWPFMainViewModel) {
      this.app = app;
      this.farm1 = farm1;
      this.parentplantStandsWPFMainViewModel = parentplantStandsWPFMainViewModel;
      // Both dates go through their setters, so StartDate and EndDate already hold today's start
      // and end. Setting the Today flag afterwards writes the same window again.
      SelectedFromDate = DateTime.Now;
      SelectedToDate = DateTime.Now;
      ButtonFieldTodayChecked = true;
      PlantStandObsChecked = true;
    }
  }
}
