/*
 * Runs the 3D map report editor: it lists the farm's reports as rows and keeps a single detail
 * view model that is refilled whenever a report is picked or created. It also keeps the list in
 * step with report create and destroy notifications. SetApp has to run first, because it stores
 * the App and farm that the loading, the commands and the event subscription all use. The active
 * row is shown by IsActiveRow plus a LightGray background, and deselected rows go back to
 * WhiteSmoke. The detail view model is created lazily from the service provider and then reused.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace DalbeZo.Views.Reports.SwatMap3DReportEditor.SwatMap3DReportMainView
{
    /// <summary>
    /// Interaction logic for SwatMap3DReportMainView.xaml
    /// </summary>
    public partial class SwatMap3DReportMainView : UserControl
    {
        public SwatMap3DReportMainView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Display row for one report. Set3dMapReport fills it, and the main view model flips
    /// IsActiveRow and ChangeBackGround to mark the current selection.
    /// </summary>
    public class SwatMap3DReportMainView_ReportRow_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the underlying record, so selecting a row can hand it to the detail view and
        /// deleting can call Delete on it.
        /// </summary>
        public Map3DReport map3DReport;
        Guid map3DID;
        private String reportDate;
        private String createdby;
        private String description;
        private Boolean isActiveRow;
        private Brush changeBackGround;

        public SwatMap3DReportMainView_ReportRow_ViewModel()
        {

        }
        /// <summary>
        /// SelectedRow, AddReportButtonAction, On_Map3DReport_Event and RemoveMap3DReport all find
        /// rows by matching this ID.
        /// </summary>
        public Guid Map3DReportID
        {
            get { return map3DID; }
            set
            {
                map3DID = value;
                OnPropertyChanged("Map3DID");
            }
        }
        /// <summary>
        /// Copies the report's ID, date, creator name and description into the row and gives it the
        /// unselected WhiteSmoke background. IsActiveRow is not touched, so a new row starts
        /// inactive.
        /// </summary>
        public void Set3dMapReport(Map3DReport swatmap3DReport)
        {
            this.map3DReport = swatmap3DReport;
            Map3DReportID = swatmap3DReport.Map3DReportID;
            Int64 reportDateTicks = swatmap3DReport.ReportDateTicks;
            // The ticks are used as they are, with no time zone conversion, and formatted with a
            // short weekday name.
            DateTime ReportDate = new DateTime(reportDateTicks);
            this.ReportDate = ReportDate.ToString("ddd MMM dd, yyyy");
            // Needs the report's FarmContact and its Contact to be present, otherwise this line
            // throws.
            CreatedBy = swatmap3DReport.FarmContact.Contact.FullName;
            Description = swatmap3DReport.Description;
            ChangeBackGround = Brushes.WhiteSmoke;
        }
        public String ReportDate
        {
            get { return reportDate; }
            set
            {
                reportDate = value;
                OnPropertyChanged("ReportDate");
            }
        }
        public String CreatedBy
        {
            get { return createdby; }
            set
            {
                createdby = value;
                OnPropertyChanged("CreatedBy");
            }
        }
        public String Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        public Boolean IsActiveRow
        {
            get { return isActiveRow; }
            set
            {
                isActiveRow = value;
                OnPropertyChanged("IsActiveRow");
            }
        }
        public Brush ChangeBackGround
        {
            get { return changeBackGround; }
            set
            {
                changeBackGround = value;
                OnPropertyChanged("ChangeBackGround");
            }
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class SwatMap3DReportMainView_ViewModel : ViewModelBase
    {
        private readonly IServiceProvider _serviceProvider;
        private Farm_Desktop farm1;
        private ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Bound list of report rows; because it is a BindingList, adds and removes notify the UI.
        /// </summary>
        public BindingList<SwatMap3DReportMainView_ReportRow_ViewModel> Map3DReportDateList { get; set; } =
         new BindingList<SwatMap3DReportMainView_ReportRow_ViewModel>();

        /// <summary>
        /// Backing field for the one detail view model; it stays null until SetApp, a selection or
        /// an add creates it.
        /// </summary>
        private SwatMap3DReportSelectedView_ViewModel swatMap3DReportSelectedView_ViewModel;
       
        public override System.Type WPFViewType() { return typeof(SwatMap3DReportMainView); }

        public SwatMap3DReportSelectedView_ViewModel SelectedReport_ViewModel
        {
            get { return swatMap3DReportSelectedView_ViewModel; }
            set
            {
				swatMap3DReportSelectedView_ViewModel= value;
				RaisePropertyChanged(nameof(SelectedReport_ViewModel));
            }
        }
        public SwatMap3DReportMainView_ViewModel(IServiceProvider serviceProvider, ClientDeviceUser clientDeviceUser)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            HeaderText = "3D Map Report";
        }
        /// <summary>
        /// Stores the app and farm and makes sure the detail view model exists. It then resets that
        /// view model to show no report by passing null, and rebuilds the report list.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm1)
        {

            App = app;
            this.farm1= farm1;
            if (SelectedReport_ViewModel == null)
                SelectedReport_ViewModel = _serviceProvider.GetRequiredService<SwatMap3DReportSelectedView_ViewModel>();
            SelectedReport_ViewModel.SetApp(App, _clientDeviceUser, farm1, null);
            LoadDateList();

        }
        /// <summary>
        /// Empties the list before refilling it from the farm, so calling this again gives one row
        /// per report instead of duplicates. Rows follow the order that GetMap3DReports returns.
        /// </summary>
        public void LoadDateList()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Map3DReportDateList);
            List<Map3DReport> map3DReports = farm1.GetMap3DReports();
            foreach (Map3DReport swatmap3DReport in map3DReports)
            {
                AddReport(swatmap3DReport);
            }
        }
        private void AddReport(Map3DReport swatmap3DReport)
        {
            SwatMap3DReportMainView_ReportRow_ViewModel row = new SwatMap3DReportMainView_ReportRow_ViewModel();
            row.Set3dMapReport(swatmap3DReport);
            Map3DReportDateList.Add(row);
        }
        #region Select Report Command
        private RelayCommand<SwatMap3DReportMainView_ReportRow_ViewModel> selectReportCommand;
        public RelayCommand<SwatMap3DReportMainView_ReportRow_ViewModel> SelectReportCommand
        {
            get
            {
                // The command is built on first read, and the same instance is returned
                // afterwards.
                return selectReportCommand ?? (selectReportCommand = new RelayCommand<SwatMap3DReportMainView_ReportRow_ViewModel>(
                             new Func<SwatMap3DReportMainView_ReportRow_ViewModel, Task>(SelectReportAction)));
            }
        }
        /// <summary>
        /// Loads the clicked row's report into the detail view. It then clears the highlight from
        /// every row before setting it on the clicked one, so the clicked row is left as the only
        /// active row.
        /// </summary>
        private async Task SelectReportAction(SwatMap3DReportMainView_ReportRow_ViewModel viewModel)
        {
            if (SelectedReport_ViewModel == null)
                SelectedReport_ViewModel = _serviceProvider.GetRequiredService<SwatMap3DReportSelectedView_ViewModel>();
            SelectedReport_ViewModel.SetApp(App, _clientDeviceUser, farm1, viewModel.map3DReport);
            foreach(SwatMap3DReportMainView_ReportRow_ViewModel row in Map3DReportDateList)
            {
                row.IsActiveRow = false;
                row.ChangeBackGround = Brushes.WhiteSmoke;
            }
            viewModel.IsActiveRow = true;
            if (viewModel.IsActiveRow)
                viewModel.ChangeBackGround = Brushes.LightGray;
        }
        /// <summary>
        /// Only turns the highlight on for the row whose ID matches; other rows keep whatever state
        /// they had. A caller that wants a single active row must clear the others first.
        /// </summary>
        public void SelectedRow(Map3DReport map3DReport)
        {
            foreach (SwatMap3DReportMainView_ReportRow_ViewModel row in Map3DReportDateList)
            {
                if (row.Map3DReportID == map3DReport.Map3DReportID)
                {
                    row.IsActiveRow = true;
                    row.ChangeBackGround = Brushes.LightGray;
                }
            }
        }
        #endregion

        #region Add Map3D Command
        private ICommand addReportButtonCommand;
        public ICommand AddReportButtonCommand
        {
            get
            {
                return addReportButtonCommand
                    ?? (addReportButtonCommand = new DelegateCommand(AddReportButtonAction));
            }
        }
        /// <summary>
        /// Creates and saves a new, empty report owned by the current user's farm contact and shows
        /// it in the detail view. It updates the row highlights to match the new report, then opens
        /// the 700 by 800 dialog for choosing the 3D maps to put in it.
        /// </summary>
        private void AddReportButtonAction()
        {
            Map3DReport map3DReport = new Map3DReport(farm1.DBInfo);

            // The current user must have a contact on this farm; a null result would throw on the
            // next line.
            FarmContact farmContact = farm1.GetFarmContact(_clientDeviceUser.Contact);
            map3DReport.FarmContactID = farmContact.FarmContactID;
            map3DReport.FarmID = farm1.FarmID;
            // Saved before the detail view and the dialog receive it, so both work with a report
            // that already has a stored record.
            map3DReport.Save();
            if (SelectedReport_ViewModel == null)
                SelectedReport_ViewModel = _serviceProvider.GetRequiredService<SwatMap3DReportSelectedView_ViewModel>();
            SelectedReport_ViewModel.SetApp(App, _clientDeviceUser, farm1, map3DReport);
            // Highlights the row with the new report's ID and clears the rest. If no row with that
            // ID is in the list yet, every row ends up cleared.
            foreach(SwatMap3DReportMainView_ReportRow_ViewModel row in Map3DReportDateList)
            {
                if (row.Map3DReportID == map3DReport.Map3DReportID)
                {
                    row.IsActiveRow = true;
                    row.ChangeBackGround = Brushes.LightGray;
                }
                else
                {
                    row.IsActiveRow = false;
                    row.ChangeBackGround = Brushes.WhiteSmoke;
                }
            }
            // The dialog's view model is created directly and given the app, farm and new report
            // before the window is shown.
            SwatMap3DAddFields.SwatMap3DAddFieldsView_ViewModel SwatMap3DAddFields_ViewModel = new SwatMap3DAddFields.SwatMap3DAddFieldsView_ViewModel();
            SwatMap3DAddFields_ViewModel.SetMap3DReport(App, farm1, map3DReport);


            App.DisplayWPFWindow(null, "Select 3D Maps", System.Windows.ResizeMode.NoResize,
                new SwatMap3DAddFields.SwatMap3DAddFieldsView(), SwatMap3DAddFields_ViewModel, 700, 800);
        }
        #endregion

        #region Delete Selected Report
        private ICommand deleteSelectedReportCommand;
        public ICommand DeleteSelectedReportCommand
        {
            get
            {
                return deleteSelectedReportCommand
                    ?? (deleteSelectedReportCommand = new DelegateCommand(DeleteSelectedReportAction));
            }
        }
        /// <summary>
        /// Asks for confirmation and, on Yes, calls Delete on the report of every active row. The
        /// rows themselves are only taken out of the list by RemoveMap3DReport, when a Destroy
        /// notification arrives.
        /// </summary>
        private void DeleteSelectedReportAction()
        {
            if(System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo)== MessageBoxResult.Yes)
            {
                // Active rows are gathered first, so the Delete calls run only after the
                // enumeration of Map3DReportDateList has finished.
                List<SwatMap3DReportMainView_ReportRow_ViewModel> rowsToDelete = new List<SwatMap3DReportMainView_ReportRow_ViewModel>();
                foreach (SwatMap3DReportMainView_ReportRow_ViewModel row in Map3DReportDateList)
                {
                    if (row.IsActiveRow)
                        rowsToDelete.Add(row);
                }
                foreach (SwatMap3DReportMainView_ReportRow_ViewModel row in rowsToDelete)
                {
                    row.map3DReport.Delete();
                }
            }
        }
        #endregion
        #region Subscribe
        /// <summary>
        /// SubscribedToEvents keeps the handler from being added twice. The weak event manager lets
        /// the view model be collected while App.crNotificationSource still exists. App must
        /// already have been set by SetApp.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
                WeakEventManager<CREventSource, Map3DReport_EventArgs>.AddHandler(App.crNotificationSource, "Map3DReport_Event", On_Map3DReport_Event);
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if(SubscribedToEvents)
                WeakEventManager<CREventSource, Map3DReport_EventArgs>.RemoveHandler(App.crNotificationSource, "Map3DReport_Event", On_Map3DReport_Event);
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Ignores events for other farms. A Create loads the report by ID and appends a row; if
        /// the detail view already shows that report, as after AddReportButtonAction, the new row
        /// becomes the only highlighted one. A Destroy removes the matching row.
        /// </summary>
        public void On_Map3DReport_Event(object Source, Map3DReport_EventArgs args)
        {
            if(args.FarmID == farm1.FarmID)
            {
                if(args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    Map3DReport map3DReport = new Map3DReport(farm1.DBInfo, args.Map3DReportID);
                    AddReport(map3DReport);

                    if (SelectedReport_ViewModel != null && SelectedReport_ViewModel.Map3DReportID == args.Map3DReportID)
                    {
                        foreach (SwatMap3DReportMainView_ReportRow_ViewModel row in Map3DReportDateList)
                        {
                            if (row.Map3DReportID == map3DReport.Map3DReportID)
                            {
                                row.IsActiveRow = true;
                                row.ChangeBackGround = Brushes.LightGray;
                            }
                            else
                            {
                                row.IsActiveRow = false;
                                row.ChangeBackGround = Brushes.WhiteSmoke;
                            }
                        }
                    }
                }
                else if(args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    RemoveMap3DReport(args.Map3DReportID);
                }
            }
        }
        /// <summary>
        /// Matching rows are collected first, because removing from Map3DReportDateList while it is
        /// being enumerated would throw; each removed row is then disposed. If the detail view
        /// shows the removed report, it is reset to show none.
        /// </summary>
        private void RemoveMap3DReport(Guid map3DReportID)
        {
            List< SwatMap3DReportMainView_ReportRow_ViewModel> removelist = new List<SwatMap3DReportMainView_ReportRow_ViewModel>();
            foreach(SwatMap3DReportMainView_ReportRow_ViewModel row in Map3DReportDateList)
            {
                if(row.Map3DReportID == map3DReportID)
                {
                    removelist.Add(row);
                }
            }
            foreach(SwatMap3DReportMainView_ReportRow_ViewModel row in removelist)
            {
                Map3DReportDateList.Remove(row);
                row.Dispose();
            }
            if(SelectedReport_ViewModel.Map3DReportID == map3DReportID)
            {
                SelectedReport_ViewModel.SetApp(App, _clientDeviceUser, farm1, null);
            }
        }
        #endregion
    }

}
