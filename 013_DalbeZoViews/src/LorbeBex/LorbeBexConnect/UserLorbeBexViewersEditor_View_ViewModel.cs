/*
 * Lets a user choose which companies may view one named item. Each company is a checkbox row,
 * checked when it already views the item, and each check change becomes an add or remove request.
 * SetApp builds and sorts the rows and hides the unchecked ones until the toggle command shows
 * them. Each request runs on a worker task, and its continuation returns to the UI thread. There a
 * failure reverts the checkbox under _revertingIsChecked; a success removes the row after a
 * removal and then reloads the parent.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.LorbeBex.UserLorbeBexes;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// The user-side counterpart of the admin viewer editor. It uses the non-admin add and remove
    /// requests and reloads UserLorbeBexes_View_ViewModel.
    /// </summary>
    [CropRecordsPCL.SRDITransient]
    public class UserLorbeBexViewersEditor_View_ViewModel : ViewModelBase
    {
        #region - Variables -

        /// <summary>
        /// Connection passed to both viewer requests.
        /// </summary>
        private MELLAREXServerConnection _serverConnection;
        private ClientDeviceUser? _clientDeviceUser;
        /// <summary>
        /// Null until SetApp assigns it; both success paths call it without a null check, so SetApp
        /// must come first.
        /// </summary>
        private UserLorbeBexes_View_ViewModel? _parent;

        /// <summary>
        /// Visibility mode for unchecked rows: false hides them, true shows every row.
        /// </summary>
        private bool showAllRows = false;

        /// <summary>
        /// Set only while RevertIsChecked runs. The row's IsChecked setter calls back into
        /// IsCheckedChanged, and this flag makes that call return without sending a request.
        /// </summary>
        private bool _revertingIsChecked = false;

        private string _lorbeBexName = "";

        #endregion - Variables -

        #region - Constructor -

        public UserLorbeBexViewersEditor_View_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        #endregion - Constructor -

        #region - Constructor Helpers -

        /// <summary>
        /// Viewers are added first as checked rows; a company from the second list is added
        /// unchecked only if no row has its CompanyID yet. The row's SetApp stores the checked
        /// state without notifying, so building the list sends no requests.
        /// </summary>
        public void SetApp(
            CropRecordsApp app, 
            ServerSync_GetLorbeBexes_LorbeBex_Result_V1 lorbeBexFromServer,
            List<ServerSync_GetLorbeBexes_Company_Result_V1> companies,
            UserLorbeBexes_View_ViewModel parent)
        {
            App = app;
            LorbeBexName = lorbeBexFromServer.LorbeBexName;
            _parent = parent;

            HeaderText = LorbeBexName + " Viewers";

            foreach (var lorbeBexViewer in lorbeBexFromServer.LorbeBexViewers)
            {
                var row = new UserLorbeBexViewersEditor_Row_View_ViewModel();
                row.SetApp(App, this, lorbeBexViewer.CompanyName, lorbeBexViewer.CompanyID, true);
                Companies.Add(row);
            }


            foreach (ServerSync_GetLorbeBexes_Company_Result_V1 company in companies)
            {
                if (!Companies.Any(t => t.CompanyID == company.CompanyID))
                {
                    var row = new UserLorbeBexViewersEditor_Row_View_ViewModel();
                    row.SetApp(App, this, company.CompanyName, company.CompanyID, false);
                    Companies.Add(row);
                }

            }

            // The row type orders itself by company name through CompareTo.
            BindingListHelper.Sort(Companies);

            RefreshShowAllRows();
        }

        #endregion - Constructor Helpers -

        #region - Properties -

        public string LorbeBexName
        {
            get { return _lorbeBexName; }
            set
            {
                _lorbeBexName = value;
                RaisePropertyChanged("LorbeBexName");
            }
        }

        public BindingList<UserLorbeBexViewersEditor_Row_View_ViewModel> Companies { get; set; } = new BindingList<UserLorbeBexViewersEditor_Row_View_ViewModel>();

        #endregion - Properties -

        #region - Commands -

        /// <summary>
        /// Switches whether unchecked rows are visible and reapplies visibility; no server request
        /// is made.
        /// </summary>
        public ICommand AddSwatMapsViewerCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {

                        showAllRows = !showAllRows;
                        RefreshShowAllRows();
                    });
            }
        }

        #endregion - Commands -

        #region - public methods -

        /// <summary>
        /// Forces all checked rows to show
        /// </summary>
        public void RefreshShowAllRows()
        {
            foreach (UserLorbeBexViewersEditor_Row_View_ViewModel item in Companies)
            {
                // A row shows if all rows are requested or if it is checked. ShowRow is assigned
                // only on a change, because the row's setter raises a notification on every write.
                bool show = showAllRows || item.IsChecked;
                if (item.ShowRow != show)
                {
                    item.ShowRow = show;
                }
            }
        }

        /// <summary>
        /// Routes a checkbox change to the matching request; does nothing while a revert is in
        /// progress.
        /// </summary>
        public void IsCheckedChanged(UserLorbeBexViewersEditor_Row_View_ViewModel rowViewModel)
        {
            if (_revertingIsChecked)
            {
                return;
            }

            if (rowViewModel.IsChecked)
            {
                AddSwatMapsViewer(rowViewModel);
            }
            else
            {
                RemoveSwatMapsViewer(rowViewModel);
            }
        }

        #endregion - public methods -

        public override Type WPFViewType()
        {
            return typeof(UserLorbeBexViewersEditor_View);
        }

        /// <summary>
        /// The finally block clears the flag even if the setter throws, so later real changes are
        /// not ignored.
        /// </summary>
        private void RevertIsChecked(UserLorbeBexViewersEditor_Row_View_ViewModel viewModel, bool isChecked)
        {
            _revertingIsChecked = true;
            try
            {
                viewModel.IsChecked = isChecked;
            }
            finally
            {
                _revertingIsChecked = false;
            }
        }

        /// <summary>
        /// Starts the request on a thread-pool task and handles the reply in a continuation on the
        /// synchronization context captured here, so this should be called on the UI thread. A
        /// faulted request leaves result null; the continuation still runs and takes the null
        /// branch.
        /// </summary>
        private void RemoveSwatMapsViewer(UserLorbeBexViewersEditor_Row_View_ViewModel viewModel)
        {
            RemoveLorbeBexViewerResultDTO result = null;

            Task.Run(async () =>
            {
                result = await RemoveLorbeBexViewerRequest.RemoveLorbeBexViewer(
                    _serverConnection, _lorbeBexName, viewModel.CompanyID);
            })
            .ContinueWith(t =>
            {
                // On any failure, a debug line is written and the row's checkbox is set back to
                // its previous state.
                if (result == null)
                {
                    System.Diagnostics.Debug.WriteLine("RemoveLorbeBexViewerRequest failed - result is null");
                    RevertIsChecked(viewModel, true);
                    return;
                }

                if (result.Errors)
                {
                    System.Diagnostics.Debug.WriteLine("RemoveLorbeBexViewerRequest failed - with an error");
                    RevertIsChecked(viewModel, true);
                    return;
                }

                if (result.Success == false)
                {
                    System.Diagnostics.Debug.WriteLine("RemoveLorbeBexViewerRequest failed - did not find a location to remove");
                    RevertIsChecked(viewModel, true);

                    return;
                }

                // A successful removal drops the row from the list before the parent reloads.
                Companies.Remove(viewModel);
                _parent.GetLorbeBexes();

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Same pattern as removal: a failure reverts the checkbox to unchecked, and a success
        /// keeps the row checked.
        /// </summary>
        private void AddSwatMapsViewer(UserLorbeBexViewersEditor_Row_View_ViewModel viewModel)
        {
            AddLorbeBexViewerResultDTO result = null;

            Task.Run(async () =>
            {
                result = await AddLorbeBexViewerRequest.AddLorbeBexViewer(
                    _serverConnection, _lorbeBexName, viewModel.CompanyID);
            })
            .ContinueWith(t =>
            {
                if (result == null)
                {
                    System.Diagnostics.Debug.WriteLine("AddLorbeBexViewerRequest failed - result is null");
                    RevertIsChecked(viewModel, false);
                    return;
                }

                if (result.Errors)
                {
                    System.Diagnostics.Debug.WriteLine("AddLorbeBexViewerRequest failed - with an error");
                    RevertIsChecked(viewModel, false);
                    return;
                }

                if (result.Success == false)
                {
                    System.Diagnostics.Debug.WriteLine("AddLorbeBexViewerRequest failed - did not set location true");
                    RevertIsChecked(viewModel, false);

                    return;
                }

                _parent.GetLorbeBexes();

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }


        /// <summary>
        /// Clears the row list through the manager, then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Companies);
            base.Dispose();
        }
    }
}
