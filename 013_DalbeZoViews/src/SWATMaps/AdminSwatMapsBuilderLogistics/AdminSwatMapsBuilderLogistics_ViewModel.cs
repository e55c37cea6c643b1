/*
 * Loads the builder overview from the server and presents its field work orders as a bindable list
 * of row view models, next to bindable total strings and a crop year. SetApp stores the app and
 * starts the fetch at once. The request runs on a pool thread, and its result is applied back on
 * the caller's synchronization context, where the list is cleared and refilled. Dispose clears the
 * same list.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DalbeZo.Views.SWATMaps.AdminSwatMapsBuilderLogistics
{
    [SRDITransient]
    public class AdminSwatMapsBuilderLogistics_ViewModel : ViewModelBase
    {

        #region Init
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Bound by the view. It is changed only on the UI thread inside the fetch continuation,
        /// because BindingList raises its change events on whichever thread edits it.
        /// </summary>
        public BindingList<AdminSwatMapsBuilderLogistics_Row_ViewModel> FieldWorkOrders { get; set; } = new();

        /// <summary>
        /// The nine totals start as empty strings and are shown as text, so the view shows blanks
        /// until they are assigned.
        /// </summary>
        private string _totalFieldsToBeMapped = "";
        private string _totalFieldsMapped = "";
        private string _totalBordersLayers = "";
        private string _totalGtKmzs = "";
        private string _totalStIds = "";
        private string _totalReadyToGt = "";
        private string _totalGroundTruthed = "";
        private string _totalKmzFiles = "";
        private string _totalAcres = "";

        public AdminSwatMapsBuilderLogistics_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            HeaderText = "SwatMaps Logistics";
        }
        /// <summary>
        /// App is set before the fetch because the continuation hands App to each new row; calling
        /// SetApp again repeats the fetch and replaces the rows.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            GetSwatMapsLogistics();
        }
        #endregion

        public override Type WPFViewType() => typeof(AdminSwatMapsBuilderLogistics_View);

        /// <summary>
        /// The request reads this value when the background task runs. SetApp starts that task at
        /// once, so a CropYear set afterwards only affects a later call to GetSwatMapsLogistics;
        /// until then the default of 0 is sent.
        /// </summary>
        private int cropYear;
        public int CropYear
        {
            get { return cropYear; }
            set { cropYear = value;
                RaisePropertyChanged("CropYear"); }
        }

        public string TotalFieldsToBeMapped
        {
            get { return _totalFieldsToBeMapped; }
            set { _totalFieldsToBeMapped = value;
                RaisePropertyChanged(nameof(TotalFieldsToBeMapped)); }
        }

        public string TotalFieldsMapped
        {
            get { return _totalFieldsMapped; }
            set { _totalFieldsMapped = value;
                RaisePropertyChanged(nameof(TotalFieldsMapped)); }
        }
        public string TotalBordersLayers
        {
            get { return _totalBordersLayers; }
            set { _totalBordersLayers = value;
                RaisePropertyChanged(nameof(TotalBordersLayers)); }
        }

        public string TotalGTKmzs
        {
            get { return _totalGtKmzs; }
            set { _totalGtKmzs = value;
                RaisePropertyChanged(nameof(TotalGTKmzs)); }
        }

        public string TotalSTIds
        {
            get { return _totalStIds; }
            set { _totalStIds = value;
                RaisePropertyChanged(nameof(TotalSTIds)); }
        }

        public string TotalReadyToGT
        {
            get { return _totalReadyToGt; }
            set { _totalReadyToGt = value;
                RaisePropertyChanged(nameof(TotalReadyToGT)); }
        }

        public string TotalGroundTruthed
        {
            get { return _totalGroundTruthed; }
            set { _totalGroundTruthed = value;
                RaisePropertyChanged(nameof(TotalGroundTruthed)); }
        }

        public string TotalKMZFiles
        {
            get { return _totalKmzFiles; }
            set { _totalKmzFiles = value;
                RaisePropertyChanged(nameof(TotalKMZFiles)); }
        }

        public string TotalAcres
        {
            get { return _totalAcres; }
            set { _totalAcres = value;
                RaisePropertyChanged(nameof(TotalAcres)); }
        }
        #region GetSwatMapsLogistics
        /// <summary>
        /// Must be called on a thread that has a synchronization context, such as the WPF
        /// dispatcher, because TaskScheduler.FromCurrentSynchronizationContext throws otherwise.
        /// The method returns before the data arrives.
        /// </summary>
        public void GetSwatMapsLogistics()
        {
            // The background lambda and the continuation share this variable through the closure.
            // The continuation runs only after the first task ends, so it sees either the assigned
            // value or null.
            GetAdminSwatMapsBuilderOverviewResultDTO result = null;

            Task.Run( async () =>
            {
                // Each request sends an empty id list.
                var labSampleGroupServerIds = new List<Guid>();

                result = await GetAdminSwatMapsBuilderOverviewRequest.GetAdminSwatMapsBuilderOverview
                (
                    _serverConnection,
                    labSampleGroupServerIds,
                    cropYear
                );

            }).ContinueWith(t =>
            {
                // The continuation runs whether the request succeeded or threw. A thrown exception
                // leaves result null; that case, like a result with Errors set, leaves the
                // existing rows untouched.
                if (result != null)
                {
                    if (!result.Errors)
                    {                        
                        // Update UI
                        ViewModelBase_Manager.ClearBindingList<AdminSwatMapsBuilderLogistics_Row_ViewModel>(FieldWorkOrders);

                        foreach (var fieldWorkOrder in result.FieldWorkOrders)
                        {
                            AdminSwatMapsBuilderLogistics_Row_ViewModel row = new();
                            row.SetApp(App, _clientDeviceUser, fieldWorkOrder);

                            FieldWorkOrders.Add(row);
                        }

                        
                    }

                }
            }, TaskScheduler.FromCurrentSynchronizationContext())
            .ConfigureAwait(false);
        }
        #endregion
        /// <summary>
        /// Empties the bound row list so the view drops its rows, then runs the base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<AdminSwatMapsBuilderLogistics_Row_ViewModel>(FieldWorkOrders);
            base.Dispose();
        }
    }
}
