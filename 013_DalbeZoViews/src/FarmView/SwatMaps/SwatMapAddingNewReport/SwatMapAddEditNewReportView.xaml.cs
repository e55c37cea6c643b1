/*
 * Hosts the first step of adding a swat map report: a user control and the view model behind it.
 * LoadSwatMaps must run first, since it stores the app, farm and parent view model and resets
 * every report option and date picker. The option flags and picker setters cascade into one
 * another. StartDate follows whichever option or picker last wrote it, and EndDate follows the To
 * picker. Next closes this window and opens the observation-picking window, handing it this view
 * model, the farm and the parent; Cancel only closes.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace DalbeZo.Views.FarmView.SwatMaps.SwatMapAddingNewReport;

/// <summary>
/// Interaction logic for SwatMapAddEditNewReportView.xaml
/// </summary>
public partial class SwatMapAddEditNewReportView : UserControl
{
	public SwatMapAddEditNewReportView()
	{
		InitializeComponent();
	}
}

public class SwatMapAddEditNewReportViewModel : ViewModelBase {

    private CropRecordsApp app;
    private CropRecordsClientDB.Farm_Desktop farm1;
    private SwatMaps_ViewModel mainparent_SwatMaps_ViewModel;
    /// <summary>
    /// Created once in the constructor and reused by every Next, so each observation window gets
    /// the same instance, reloaded.
    /// </summary>
    SwatMapAddSwatMapObservationToReportViewModel swatMapObservationToReportViewModel;

    private DateTime startDate;
    private DateTime endDate;

    private bool buttonEmptyReportChecked;
    private bool buttonFieldTodayChecked;
    private bool buttonFieldTodayYesterdayChecked;

    private bool buttonFieldCheckedSinceDate;
    private bool buttonFieldCheckedInDateRange;
    private DateTime selectedSinceDate;

    private DateTime selectedFromDate;
    private DateTime selectedToDate;

    private bool selectedSinceDateEnable;
    private bool selectedFromDateEnable;
    private bool selectedToDateEnable;

    private bool swatmapChecked;

    public SwatMapAddEditNewReportViewModel() {
        swatMapObservationToReportViewModel = new SwatMapAddSwatMapObservationToReportViewModel();
    }

    public void LoadSwatMaps(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm1,SwatMaps_ViewModel mainparent_SwatMaps_ViewModel)
    {
        this.app = app;
        this.farm1 = farm1;
        this.mainparent_SwatMaps_ViewModel = mainparent_SwatMaps_ViewModel;
        // Starting on the empty-report option clears the other four options and disables all three
        // pickers through that setter's cascade.
        ButtonEmptyReportChecked = true;
        // All three pickers start at the current UTC time. Each assignment below also runs its
        // setter: Since and then From overwrite StartDate, so StartDate ends equal to this value,
        // and the To setter derives EndDate from it.
        DateTime systemDate = DateTime.Now.ToUniversalTime();
        SelectedSinceDate = systemDate;
        SelectedFromDate = systemDate;
        SelectedToDate = systemDate;
        SelectedSinceDateEnable = false;
        SelectedFromDateEnable = false;
        SelectedToDateEnable = false;
        SwatmapChecked = true;

    }


    public DateTime StartDate
    {
        get { return startDate; }
        set { startDate = value; OnPropertyChanged("StartDate"); }
    }

    public DateTime EndDate
    {
        get { return endDate; }
        set { endDate = value; OnPropertyChanged("EndDate"); }
    }


    /// <summary>
    /// Setting true unchecks every other option and disables the pickers, but leaves StartDate and
    /// EndDate as they were. Setting false changes nothing else. The other option setters below do
    /// not clear any flags themselves.
    /// </summary>
    public bool ButtonEmptyReportChecked
    {
        get { return buttonEmptyReportChecked; }
        set { buttonEmptyReportChecked = value; OnPropertyChanged("ButtonEmptyReportChecked"); 
            if (ButtonEmptyReportChecked) 
            {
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

    public bool ButtonFieldTodayChecked
    {
        get { return buttonFieldTodayChecked; }
        set { buttonFieldTodayChecked = value; OnPropertyChanged("ButtonFieldTodayChecked");
            // Today sets StartDate to midnight of the current local day.
            if (ButtonFieldTodayChecked) {
                SelectedSinceDateEnable = false;
                SelectedFromDateEnable = false;
                SelectedToDateEnable = false;
                StartDate = DateTime.Now.Date;
            }
        }
    }

    public bool ButtonFieldTodayYesterdayChecked
    {
        get { return buttonFieldTodayYesterdayChecked; }
        set { buttonFieldTodayYesterdayChecked = value; OnPropertyChanged("ButtonFieldTodayYesterdayChecked");
            if (ButtonFieldTodayYesterdayChecked)
            {
                SelectedSinceDateEnable = false;
                SelectedFromDateEnable = false;
                SelectedToDateEnable = false;
                // Example: at any time on the 10th, StartDate becomes midnight at the start of the
                // 9th, local time.
                DateTime date = DateTime.Now.Date;
                StartDate = date.AddDays(-1);
            }
        }
    }

    public bool ButtonFieldCheckedSinceDate
    {
        get { return buttonFieldCheckedSinceDate; }
        set { buttonFieldCheckedSinceDate = value; OnPropertyChanged("ButtonFieldCheckedSinceDate"); 
            if (ButtonFieldCheckedSinceDate)
            {
                // Only the since picker is active; the value it holds passes to StartDate now and
                // when it changes.
                SelectedSinceDateEnable = true;
                SelectedFromDateEnable = false;
                SelectedToDateEnable = false;
                StartDate = SelectedSinceDate;
            }
        }
    }

    public bool ButtonFieldCheckedInDateRange
    {
        get { return buttonFieldCheckedInDateRange; }
        set { buttonFieldCheckedInDateRange = value; OnPropertyChanged("ButtonFieldCheckedInDateRange");
            // Both range pickers are enabled. StartDate takes the From value here, while EndDate
            // is not touched and keeps whatever the To picker last produced.
            if (ButtonFieldCheckedInDateRange)
            {
                SelectedFromDateEnable = true;
                SelectedToDateEnable = true;
                SelectedSinceDateEnable = false;
                StartDate = SelectedFromDate;
            }
        }
    }
    public DateTime SelectedSinceDate
    {
        get { return selectedSinceDate; }
        set { selectedSinceDate = value; OnPropertyChanged("SelectedSinceDate");
            // StartDate is rewritten on every change of this picker, whether or not the since-date
            // option is checked. The From picker does the same, so the later of the two writes
            // wins.
            StartDate = SelectedSinceDate;
        }
    }

    public DateTime SelectedFromDate
    {
        get { return selectedFromDate; }
        set { selectedFromDate = value; OnPropertyChanged("SelectedFromDate");
            StartDate = SelectedFromDate;
        }
    }

    public DateTime SelectedToDate
    {
        get { return selectedToDate; }
        set { selectedToDate = value; OnPropertyChanged("SelectedToDate");
            // EndDate is set only here, from the helper's EndOfDay value for the chosen To date.
            EndDate = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(SelectedToDate);
        }
    }

    public bool SelectedSinceDateEnable
    {
        get { return selectedSinceDateEnable; }
        set { selectedSinceDateEnable = value; OnPropertyChanged("SelectedSinceDateEnable"); }
    }

    public bool SelectedFromDateEnable
    {
        get { return selectedFromDateEnable; }
        set { selectedFromDateEnable = value; OnPropertyChanged("SelectedFromDateEnable"); }
    }

    public bool SelectedToDateEnable
    {
        get { return selectedToDateEnable; }
        set { selectedToDateEnable = value; OnPropertyChanged("SelectedToDateEnable"); }
    }

    public bool SwatmapChecked
    {
        get { return swatmapChecked; }
        set { swatmapChecked = value; OnPropertyChanged("SwatmapChecked"); }
    }


    #region Button Methods
    private ICommand nextCommand;
    /// <summary>
    /// Built on first read and cached in the field, so every binding gets the same command
    /// instance.
    /// </summary>
    public ICommand NextCommand =>
        nextCommand ?? (nextCommand = new DelegateCommand(GoToNextLevel));

    private void GoToNextLevel() {

        // This window closes before the next one opens. The fields passed below are still held by
        // this view model.
        CloseThisWindow();

        // These two flags are passed unchanged to LoadSwatMapObservations; this path never varies
        // them.
        bool allObservation = true;
        bool fieldObservation = false;

        swatMapObservationToReportViewModel.LoadSwatMapObservations(app, this,  allObservation, fieldObservation,farm1, mainparent_SwatMaps_ViewModel);
        // Opened with no owner argument, a fixed title, no resizing, and the same 700 and 800
        // arguments the other swat map windows here use.
        app.DisplayWPFWindow(null, "Add Swat Maps", ResizeMode.NoResize, new SwatMapAddSwatMapObservationToReportView(), swatMapObservationToReportViewModel, 700, 800);
        
    }

    public void SaveNewReport()
    {
        var dbinfo = app.NavigationState.dbinfo;
        CropRecordsClientDB.SwatMapReport reportItem = new(dbinfo);
        reportItem.FarmID = farm1.FarmID;
        reportItem.FarmContactID = app.NavigationState.FarmContactID;
    }
    public void CloseThisWindow()
    {
        CloseParentWindow();
    }
    private ICommand cancelCommand;
    /// <summary>
    /// Cancel runs only CloseThisWindow and opens no further window.
    /// </summary>
    public ICommand CancelCommand =>
        cancelCommand ?? (cancelCommand = new DelegateCommand(CloseThisWindow));
    #endregion

}
