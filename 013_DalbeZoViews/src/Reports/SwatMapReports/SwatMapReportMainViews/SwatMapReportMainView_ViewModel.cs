/*
 * Drives the swat map reports tab: a list of reports and, for the selected report, its observation
 * rows and editable details. SetApp must be called first, because it stores the farm that nearly
 * every other method reads and fills the report list. Selecting a row loads that report's
 * observation fields and shows the detail grid, and editing the description saves straight to the
 * selected report. Report and report-field notification events, attached through weak handlers,
 * keep both lists in step with creates, updates and deletes. Printing builds the report XML and
 * opens the PDF on a background task.
 */
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CropRecordsWPF;
using System.ComponentModel.Design;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.Reports;

namespace DalbeZo.Views.Reports.SwatMapReports.SwatMapReportMainViews;

[SRDITransient]
public class SwatMapReportMainView_ViewModel : ViewModelBase
{
    /// <summary>
    /// Null until SetApp runs; loading lists, event handling and printing all dereference it.
    /// </summary>
    private Farm_Desktop farm1;
    /// <summary>
    /// The currently selected report. Set by LoadSwatMapObservationData and cleared when a Destroy
    /// event names it. Description edits, delete and print all act on it.
    /// </summary>
    public SwatMapReport swatMapReport;

    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly SwatMapReportXMLLoader _swatMapReportXmlLoader;
    private readonly ReportsLauncher _reportsLauncher;
    SwatMapAddNewReport.SwatMapAddNewReportSelectionView_ViewModel? swatMapAddNewReportSelectionView_ViewModel;
    SwatMapAddObservationToReport.SwatMapAddObservationToReportView_ViewModel? swatMapAddObservationToReportView_ViewModel;
    /// <summary>
    /// The most recently selected row, kept so an Update event for its report can refresh it in
    /// place.
    /// </summary>
    SwatMapReportDateListViewModel? datelistChileViewModel;

    public override Type WPFViewType()
    {
        return typeof(SwatMapReportMainView_View);
    }

    public IList<string> ComboBoxItemLists { set; get; }
    public string SelectedData { set; get; }

    /// <summary>
    /// BindingList raises list-changed notifications, so the bound view follows every Add, Insert,
    /// Remove and Clear on these lists.
    /// </summary>
    public BindingList<SwatMapReportDateListViewModel> SwatMapReportDateList { set; get; } = new BindingList<SwatMapReportDateListViewModel>();
    public BindingList<SwatMapObservationDataListViewModel> ObservationMapListInfo { set; get; } = new BindingList<SwatMapObservationDataListViewModel>();

    public SwatMapReportMainView_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, SwatMapReportXMLLoader swatMapReportXmlLoader, ReportsLauncher reportsLauncher)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _swatMapReportXmlLoader = swatMapReportXmlLoader;
        _reportsLauncher = reportsLauncher;
        // The add-new-report dialog's view model is created once and reused on every AddNewReport.
        // The add-observation dialog instead gets a fresh view model on each press.
        swatMapAddNewReportSelectionView_ViewModel = new SwatMapAddNewReport.SwatMapAddNewReportSelectionView_ViewModel();
        ComboBoxItemLists = LoadComboBoxDataSet();
        // "Find All" is the only entry LoadComboBoxDataSet returns, so this preselects it.
        SelectedData = "Find All";
        HeaderText = "Swat Map Reports";
    }


    /// <summary>
    /// Hides and disables the detail grid because no report is selected yet.
    /// </summary>
    public void SetApp(Farm_Desktop farm1)
    {        
        this.farm1 = farm1;

        LoadDateLists();
        ReportLoadGridEnable = false;
        ReportLoadGridVisible = false;

    }
    public void LoadDateLists()
    {

        // Cleared first so that calling this again rebuilds the list instead of appending
        // duplicate rows.
        SwatMapReportDateList.Clear();

        IList<SwatMapReport> SwatMapReportsList = Farm_Manager.GetAllSwatMapReports(farm1);

        foreach (SwatMapReport swatMapReports in SwatMapReportsList)
        {
            SwatMapReportDateListViewModel swatMapReportrDateListViewModel = new SwatMapReportDateListViewModel();
            swatMapReportrDateListViewModel.LoadDateInfo(swatMapReports, this);
            SwatMapReportDateList.Add(swatMapReportrDateListViewModel);
        }

    }

    /// <summary>
    /// Called from the Create event handler with AddAtBeginning true, so newly created reports
    /// appear at the top of the list.
    /// </summary>
    internal void AddToHistoryList(Guid rowID, string text, string createdby, bool AddAtBeginning)
    {
        SwatMapReportDateListViewModel dateViewModel = new SwatMapReportDateListViewModel();

        dateViewModel.SetItem(App, rowID, text, createdby, this);

        if (AddAtBeginning)
            SwatMapReportDateList.Insert(0, dateViewModel);
        else
            SwatMapReportDateList.Add(dateViewModel);
    }

    /// <summary>
    /// Updates every row whose ID matches, and changes only Description; the row's date and creator
    /// text stay as they were.
    /// </summary>
    protected void UpdateHistoryList(Guid rowID, string text)
    {
        foreach (SwatMapReportDateListViewModel dateViewModel in SwatMapReportDateList)
        {
            if (dateViewModel.SwatMapReportID == rowID)
            {
                // got the same date row                
                dateViewModel.Description = text;

            }
        }
    }

    public void LoadSwatMapObservationData(SwatMapReport swatMapReport)
    {
        // Setting swatMapReport here, before any detail property is assigned, ties the description
        // setter's save to this report.
        this.swatMapReport = swatMapReport;
        ObservationMapListInfo.Clear();
        IList<SwatMapReportField> swatMapReportFieldList = SwatMapReport_Manager.GetSwatMapReportFields(swatMapReport, false);
        foreach (SwatMapReportField swatMapReportField in swatMapReportFieldList)
        {
            SwatMapObservationDataListViewModel swatMapReportDetailListViewModel = new SwatMapObservationDataListViewModel();
            swatMapReportDetailListViewModel.SetSwatMapReportDetail(swatMapReport, farm1, swatMapReportField, this);

            ObservationMapListInfo.Add(swatMapReportDetailListViewModel);            
        }
    }

    /// <summary>
    /// Despite its name, nothing is removed; it only records the row as the current selection for
    /// later Update and Destroy events.
    /// </summary>
    public void RemovedatelistChilds(SwatMapReportDateListViewModel datelistChileViewModel)
    {
        this.datelistChileViewModel = datelistChileViewModel;
    }

    public IList<string> LoadComboBoxDataSet()
    {
        List<string> ComboBoxItemLists = new List<string>();
        ComboBoxItemLists.Add("Find All");
        return ComboBoxItemLists;
    }

    public bool ReportLoadGridVisible
    {
        get
        {
            return reportLoadGridVisible;
        }

        set
        {
            reportLoadGridVisible = value;
            OnPropertyChanged("ReportLoadGridVisible");
        }
    }

    public bool ReportLoadGridEnable
    {
        get
        {
            return reportLoadGridEnable;
        }

        set
        {
            reportLoadGridEnable = value;
            OnPropertyChanged("ReportLoadGridEnable");
        }
    }

    public string SelectedReportDate { get => selectedReportDate; set { selectedReportDate = value; OnPropertyChanged("SelectedReportDate"); } }
    public string CreatedBy
    {
        get
        {
            return createdby;
        }
        set
        {
            createdby = value;
            OnPropertyChanged("CreatedBy");
        }
    }
    /// <summary>
    /// The setter stores and notifies only when the value changes, and it saves to the selected
    /// report only when that report's description differs. For example, SelectedRow assigns the
    /// report's own description, so the comparison is equal and no save happens. With no selected
    /// report, only the property changes.
    /// </summary>
    public string SelectedReportDescription
    {
        get
        {
            return selectedReportDescription;
        }
        set
        {
            if (selectedReportDescription != value)
            {
                selectedReportDescription = value;
                OnPropertyChanged("SelectedReportDescription");

                if (swatMapReport != null)
                {
                    if (swatMapReport.Description != SelectedReportDescription)
                    {
                        swatMapReport.Description = SelectedReportDescription;
                        swatMapReport.Save();
                    }
                }

            }
        }
    }


    private bool reportLoadGridVisible;
    private bool reportLoadGridEnable;
    private string selectedReportDate;
    private string createdby;
    private string selectedReportDescription;

    public ICommand AddReportBtnPressed => addReportBtnPressed ??= new DelegateCommand(AddNewReport);
    private ICommand? addReportBtnPressed;

    /// <summary>
    /// Empties the observation list before the dialog opens; the detail grid's visibility flags are
    /// left as they are.
    /// </summary>
    private void AddNewReport()
    {
        ObservationMapListInfo.Clear();
        // Display UI for add new report
        swatMapAddNewReportSelectionView_ViewModel.LoadSwatMapReportObsCriteria(App, farm1, this);

        App.DisplayWPFWindow(null, "Swat Maps", ResizeMode.NoResize, new SwatMapAddNewReport.SwatMapAddNewReportSelectionView_View(), swatMapAddNewReportSelectionView_ViewModel, 700, 800);

    }

    public ICommand AddRSwatObsPressed => addRSwatObsPressed ??= new DelegateCommand(AddNewSwatmapObservations);
    private ICommand? addRSwatObsPressed;

    private void AddNewSwatmapObservations()
    {
        // A new dialog view model on each press, so nothing carries over from an earlier
        // add-observation window.
        swatMapAddObservationToReportView_ViewModel = new SwatMapAddObservationToReport.SwatMapAddObservationToReportView_ViewModel();
        swatMapAddObservationToReportView_ViewModel.LoadSwatObservationForMainWindow(App, this, true, true, farm1);

        App.DisplayWPFWindow(null, "Swat Maps", ResizeMode.NoResize, new SwatMapAddObservationToReport.SwatMapAddObservationToReportView_View(), swatMapAddObservationToReportView_ViewModel, 700, 800);

    }

    public ICommand DeleteBtnPressed => deleteBtnPressed ??= new DelegateCommand(DeleteSwatMapReport);
    private ICommand? deleteBtnPressed;

    /// <summary>
    /// Acts on the report chosen through SelectedRow. The row list is not touched here; the Destroy
    /// event handler removes matching rows.
    /// </summary>
    private void DeleteSwatMapReport()
    {
        if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
            swatMapReport.Delete();
        }
    }

    protected void RemoveFromHistoryList(Guid rowID)
    {
        // Matches are collected first and removed afterwards, because removing items from a
        // BindingList while a foreach is enumerating it throws InvalidOperationException. Each
        // removed row is then disposed.
        List<SwatMapReportDateListViewModel> removeList = new List<SwatMapReportDateListViewModel>();

        foreach (SwatMapReportDateListViewModel dateViewModel in SwatMapReportDateList)
        {
            if (dateViewModel.SwatMapReportID == rowID)
            {
                removeList.Add(dateViewModel);
            }
        }

        foreach (SwatMapReportDateListViewModel dateViewModel in removeList)
        {
            SwatMapReportDateList.Remove(dateViewModel);
            dateViewModel.Dispose();
        }
    }


    /// <summary>
    /// Order matters. Loading the observations first sets swatMapReport, so the later
    /// SelectedReportDescription assignment compares against, and could save into, the newly chosen
    /// report instead of the previous one. The ?? falls back to the row's own Description only when
    /// the row's report is null.
    /// </summary>
    public void SelectedRow(SwatMapReportDateListViewModel swatMapReportDateListViewModel)
    {
        LoadSwatMapObservationData(swatMapReportDateListViewModel.swatMapReport);

        SelectedReportDate = swatMapReportDateListViewModel.ReportDate;
        CreatedBy = swatMapReportDateListViewModel.CreatedBy;
        SelectedReportDescription = swatMapReport?.Description ?? swatMapReportDateListViewModel.Description;
        ReportLoadGridEnable = true;
        ReportLoadGridVisible = true;

        RemovedatelistChilds(swatMapReportDateListViewModel);

        // Clearing every row before marking the pressed one leaves exactly one row highlighted.
        foreach (SwatMapReportDateListViewModel dateViewModel_local in SwatMapReportDateList)
        {
            dateViewModel_local.Selected = false;
        }
        swatMapReportDateListViewModel.Selected = true;
    }

    public bool IsPrinting
    {
        get => isPrinting; 
        set
        {
            isPrinting = value;
            // Set from the print task's thread, so listeners on the notification can run off the
            // UI thread.
            RaisePropertyChanged(nameof(IsPrinting));
        }
    }

    private bool isPrinting ;

    public ICommand PrintCommand => printCommand ??= new DelegateCommand(PrintButtonPressed);
    private ICommand? printCommand;

    void PrintButtonPressed()
    {
        // The task is started and never awaited, so the command returns at once. The finally block
        // resets IsPrinting even when loading the XML or launching the PDF throws.
        Task task = new Task(() =>
        {
            try
            {

                IsPrinting = true;
                // Reads swatMapReport when the task runs, so a selection change between the press
                // and the run changes which report is printed.
                SwatMapReportXML report = _swatMapReportXmlLoader.LoadReport(farm1, _clientDeviceUser, swatMapReport);
                _reportsLauncher.PrintAndLaunchPDF(report);
            }
            finally
            {
                IsPrinting = false;
            }
        });
        
        task.Start();
    }


    public override void SubscribeEvents()
    {
        // The SubscribedToEvents check keeps the handlers from being attached twice.
        // WeakEventManager holds the handlers weakly, so the notification source does not keep
        // this view model alive.
        if (!SubscribedToEvents)
        {

            WeakEventManager<CREventSource, SwatMapReport_EventArgs>.AddHandler(App.crNotificationSource, "SwatMapReport_Event", On_SwatMapReport_Event);
            WeakEventManager<CREventSource, SwatMapReportField_EventArgs>.AddHandler(App.crNotificationSource, "SwatMapReportField_Event", On_SwatMapReportField_Event);
        }
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, SwatMapReport_EventArgs>.RemoveHandler(App.crNotificationSource, "SwatMapReport_Event", On_SwatMapReport_Event);
            WeakEventManager<CREventSource, SwatMapReportField_EventArgs>.RemoveHandler(App.crNotificationSource, "SwatMapReportField_Event", On_SwatMapReportField_Event);
        }
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Acts only on events for this farm. Destroy removes the report's rows, forgets the remembered
    /// row, and, when the destroyed report is the selected one, clears the observation list and
    /// hides the detail grid. Create loads the report and puts a new row at the top. Update copies
    /// the stored description into matching rows and refreshes the remembered row.
    /// </summary>
    public void On_SwatMapReport_Event(object? Source, SwatMapReport_EventArgs args)
    {
        if (args.FarmID == farm1.FarmID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // got our go ahead to remove 
                RemoveFromHistoryList(args.SwatMapReportID);
                if (datelistChileViewModel?.swatMapReport.SwatMapReportID == args.SwatMapReportID)
                {
                    datelistChileViewModel = null;
                }
                if (swatMapReport != null && swatMapReport.SwatMapReportID == args.SwatMapReportID)
                {
                    swatMapReport = null;
                    ObservationMapListInfo.Clear();
                    ReportLoadGridEnable = false;
                    ReportLoadGridVisible = false;
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                SwatMapReport sReport = new SwatMapReport(farm1.DBInfo, args.SwatMapReportID);
                // new DateTime(ticks) has unspecified kind, and ToLocalTime treats that as UTC
                // before converting. Reload, by contrast, formats the ticks without conversion.
                AddToHistoryList(args.SwatMapReportID, new DateTime(sReport.ReportDateTicks).ToLocalTime().ToString("ddd MMM dd, yyyy"), sReport.FarmContact.Contact.FullName, true);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                SwatMapReport sReport = new SwatMapReport(farm1.DBInfo, args.SwatMapReportID);
                // The text comes from the report just loaded.
                UpdateHistoryList(args.SwatMapReportID, sReport.Description);
                if (datelistChileViewModel != null && datelistChileViewModel.swatMapReport.SwatMapReportID == args.SwatMapReportID)
                {
                    datelistChileViewModel.Reload();
                    // Reload cleared Selected, so the flag is set again to keep the refreshed row
                    // highlighted.
                    datelistChileViewModel.Selected = true;
                }
            }
        }
    }
    /// <summary>
    /// Not filtered by farm or by report. A Create event builds a row against whatever report is
    /// currently selected and appends it to the end of the list.
    /// </summary>
    private void On_SwatMapReportField_Event(object? source, SwatMapReportField_EventArgs args)
    {

        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
        {
            // got our go ahead to remove 
            RemoveFromObsHistoryList(args.SwatMapReportFieldID);

        }
        else if (args.EventTypeVerb == CREventTypeVerb.Create)
        {
            SwatMapReportField swatMapReportField = new SwatMapReportField(farm1.DBInfo, args.SwatMapReportFieldID);

            AddToObsHistoryList(swatMapReportField, false);
        }
    }

    private void RemoveFromObsHistoryList(Guid swatMapReportFieldID)
    {
        // The same two-pass removal as RemoveFromHistoryList, so the BindingList is not changed
        // while it is being enumerated.
        List<SwatMapObservationDataListViewModel> removeList = new List<SwatMapObservationDataListViewModel>();

        foreach (var item in ObservationMapListInfo)
        {
            if (item.SwatMapReportFieldID == swatMapReportFieldID)
            {
                removeList.Add(item);
            }
        }

        foreach (var item in removeList)
        {
            ObservationMapListInfo.Remove(item);
            item.Dispose();
        }
    }

    private void AddToObsHistoryList(SwatMapReportField swatMapReportField, bool AddAtBeginning)
    {
        // The new row is linked to the currently selected swatMapReport, which is null when no
        // report is selected.
        SwatMapObservationDataListViewModel dateViewModel = new SwatMapObservationDataListViewModel();

        dateViewModel.SetSwatMapReportDetail(swatMapReport, farm1, swatMapReportField, this);

        if (AddAtBeginning)
            ObservationMapListInfo.Insert(0, dateViewModel);
        else
            ObservationMapListInfo.Add(dateViewModel);
    }
}
