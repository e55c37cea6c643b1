/*
 * Lists a farm's VR zone reports as row view models and lets the user open, add or delete one.
 * SetApp must run first. It stores the farm, looks up the farm contact for the current user, keeps
 * the farm's database info and then fills VRZoneReportDateList. Selecting a row resolves a new
 * detail view model from the service provider, passes it the farm and that row's report, and
 * leaves that row as the only selected one. Adding saves a new report dated now and appends its
 * row, while deleting removes the selected report's row and the stored report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System.Windows.Input;
using DalbeZo.WPF;
using Microsoft.VisualBasic;
using DalbeZo.Views.Reports.VRZoneReportsWPF;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.Reports.VariableRateSummaryReportWPF;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    [SRDITransient] // Don't register as ViewModelBase. ViewModelBase is registered as a singleton and then we end up with a single view even when we want multiple.
    public class VRZoneReportsWPF_ViewModel : ViewModelBase
    {

        /// <summary>
        /// Farm set by SetApp; LoadDateList and AddReportCommand both read it, so they rely on
        /// SetApp having run.
        /// </summary>
        private CropRecordsClientDB.Farm_Desktop _farm1 = null;
        /// <summary>
        /// Links the current user to the farm, looked up in SetApp; AddReportCommand stamps its
        /// FarmContactID on every report it creates.
        /// </summary>
        private CropRecordsClientDB.FarmContact _farmContact = null;
        private string _farmName = "";
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser = null;

        /// <summary>
        /// Detail view model of the report chosen through ReportSelectedCommand; it is null before
        /// any choice and again after a delete.
        /// </summary>
        private VRZoneReportsWPF_SelectedReport_ViewModel? _selectedReport = null;
        public VRZoneReportsWPF_SelectedReport_ViewModel? SelectedReport
        {
            get
            {
                return _selectedReport;
            }
            set
            {
                _selectedReport = value;
                RaisePropertyChanged("SelectedReport");
            }
        }

        /// <summary>
        /// Used to resolve a new VRZoneReportsWPF_SelectedReport_ViewModel on each selection.
        /// </summary>
        private readonly IServiceProvider _serviceProvider = null;

        /// <summary>
        /// Taken from the farm in SetApp and passed to the constructor of each report that
        /// AddReportCommand creates.
        /// </summary>
        private CropRecordsClientDB.DBInfo _dbinfo = null;

        public BindingList<VRZoneReportsWPF_Row_ViewModel> VRZoneReportDateList { get; set; } = new BindingList<VRZoneReportsWPF_Row_ViewModel>();

        public CropRecordsClientDB.VRZoneReport vrzonereport = null;

        public String FarmName
        {
            get { return _farmName; }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
         }

        /// <summary>
        /// Only stores dependencies; no farm is known until SetApp is called.
        /// </summary>
        public VRZoneReportsWPF_ViewModel(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            HeaderText = "VR Zone Reports";
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
        }

        public override Type WPFViewType()
        {
            return typeof(VRZoneReportsWPF_View);
        }


        public void SetApp(CropRecordsClientDB.Farm_Desktop farm1)
        {
            _farm1 = farm1;
            FarmName = farm1.FarmName;
            _farmContact = CropRecordsClientDB.Farm_Manager.GetFarmContact(farm1, _clientDeviceUser.Contact);
            _dbinfo = farm1.DBInfo;
            LoadDateList();
        }


        public void LoadDateList()
        {
            // Cleared first so that a second call rebuilds the list instead of appending a second
            // copy of every row.
            VRZoneReportDateList.Clear();
            foreach (CropRecordsClientDB.VRZoneReport report in CropRecordsClientDB.Farm_Manager.VRZoneReports(_farm1))
            {
                VRZoneReportsWPF_Row_ViewModel report_ViewModel = new VRZoneReportsWPF_Row_ViewModel();


                report_ViewModel.SetVRZoneReport(report);
                VRZoneReportDateList.Add(report_ViewModel);
               
            }
        }


        /// <summary>
        /// Each get builds a new command. The row passed as the parameter supplies the report, and
        /// the selection flags on every row are cleared before that row is flagged, so exactly one
        /// row shows as selected.
        /// </summary>
        public RelayCommand<VRZoneReportsWPF_Row_ViewModel> ReportSelectedCommand
        {
            get
            {
                return new RelayCommand<VRZoneReportsWPF_Row_ViewModel>(
                    async (VRZoneReportsWPF_Row_ViewModel viewModel) =>
                    {
                        // Resolved again on every selection, replacing the detail view model that
                        // was shown before.
                        SelectedReport = _serviceProvider.GetRequiredService<VRZoneReportsWPF_SelectedReport_ViewModel>();
                        SelectedReport.TabbedView = TabbedView;
                        SelectedReport.SetApp(_farm1, viewModel.VRZoneReport);

                        foreach (VRZoneReportsWPF_Row_ViewModel r in VRZoneReportDateList)
                        {
                            r.IsSelected = false;
                        }
                        viewModel.IsSelected = true;
                        return;
                    }
                );
            }
        }

        public ICommand AddReportCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        // The report is saved before its row is built, so the new row wraps a
                        // stored record; the current time in ticks becomes the report date.
                        CropRecordsClientDB.VRZoneReport vrzonereport = new CropRecordsClientDB.VRZoneReport(_dbinfo);
                        vrzonereport.FarmContactID = _farmContact.FarmContactID;
                        vrzonereport.FarmID = _farm1.FarmID;
                        vrzonereport.ReportDateTicks = DateTime.Now.Ticks;
                        vrzonereport.Save();


                        VRZoneReportsWPF_Row_ViewModel report_ViewModel = new VRZoneReportsWPF_Row_ViewModel();
                        report_ViewModel.SetVRZoneReport(vrzonereport);
                        VRZoneReportDateList.Add(report_ViewModel);
                    }
                );
            }
        }

        public ICommand DeleteReportCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        // Nothing happens when no report is selected or when the user answers No.
                        if(_selectedReport != null && System.Windows.MessageBox.Show("Are you sure you want to delete the selected report?", "Confirm Delete!", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                        {
                            // The row is matched by report ID because SelectedReport is a separate
                            // view model and not one of the rows; if no row matches, the stored
                            // report is still deleted.
                            var reportToRemove = VRZoneReportDateList.FirstOrDefault(t => t.VRZoneReportID == _selectedReport._vrZoneReport.VRZoneReportID);

                            if (reportToRemove != null)
                            {
                                VRZoneReportDateList.Remove(reportToRemove);
                            }
                            
                            // The stored report is deleted after its row leaves the list, and
                            // clearing SelectedReport then raises its change notification.
                            _selectedReport._vrZoneReport.Delete();
                            SelectedReport = null;
                        }
                    }
                );
            }
        }


        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(VRZoneReportDateList);
            base.Dispose();
        }
    }
}
