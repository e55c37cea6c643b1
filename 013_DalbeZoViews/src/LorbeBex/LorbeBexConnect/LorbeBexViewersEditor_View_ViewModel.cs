/*
 * Edits which companies may view one named item. Every company appears as a checkbox row, checked
 * if it is a current viewer, and each check change becomes an add or remove request to the server.
 * SetApp builds and sorts the rows and hides the unchecked ones; a toggle command shows or hides
 * them again. Requests run on a worker task, and their continuation returns to the UI thread.
 * There a failure puts the checkbox back under a guard flag, and a success asks the parent view
 * model to reload its list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    [SRDITransient]
    public class LorbeBexViewersEditor_View_ViewModel : ViewModelBase
    {
        #region - Variables -

        private readonly ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Parent whose GetLorbeBexes is called after each successful change; assigned in SetApp,
        /// which must run before any checkbox change.
        /// </summary>
        private LorbeBexConnect_View_ViewModel _parent;

        /// <summary>
        /// When false, only checked rows are visible; AddSwatMapsViewerCommand flips it.
        /// </summary>
        private bool _showAllRows = false;

        /// <summary>
        /// True only while RestoreCheckedState writes IsChecked, so IsCheckedChanged ignores that
        /// write instead of sending the opposite request.
        /// </summary>
        private bool _restoringCheckedState = false;

        private string _lorbeBexName = "";

        #endregion - Variables -

        #region - Constructor -

        public LorbeBexViewersEditor_View_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        #endregion - Constructor -

        #region - Constructor Helpers -

        /// <summary>
        /// Rows are built in two passes: current viewers first, as checked rows, then every other
        /// company as an unchecked row. The CompanyID check skips companies already listed, so a
        /// viewer that also appears in companies gets one row, and that row stays checked.
        /// </summary>
        public void SetApp(CropRecordsApp app, ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBexFromServer, List<CompanySummary> companies, LorbeBexConnect_View_ViewModel parent)
        {
            App = app;
            LorbeBexName = lorbeBexFromServer.LorbeBexName;
            _parent = parent;

            HeaderText = LorbeBexName + " Viewers";

            foreach (var lorbeBexViewer in lorbeBexFromServer.LorbeBexViewers)
            {
                var row = new LorbeBexViewersEditor_Row_View_ViewModel();
                row.SetApp(App, this, lorbeBexViewer.CompanyName, lorbeBexViewer.CompanyID, true);
                Companies.Add(row);
            }


            foreach (CompanySummary company in companies)
            {
                if (!Companies.Any(t => t.CompanyID == company.CompanyID))
                {
                    var row = new LorbeBexViewersEditor_Row_View_ViewModel();
                    row.SetApp(App, this, company.CompanyName, company.CompanyID, false);
                    Companies.Add(row);
                }

            }

            // Sorting after both passes mixes viewers and non-viewers in the rows' own order
            // instead of keeping them grouped.
            BindingListHelper.Sort(Companies);

            // Applies the starting visibility: with _showAllRows false, only checked rows show.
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

        public BindingList<LorbeBexViewersEditor_Row_View_ViewModel> Companies { get; set; } = new BindingList<LorbeBexViewersEditor_Row_View_ViewModel>();

        #endregion - Properties -

        #region - Commands -

        /// <summary>
        /// Despite its name, this command only switches between showing all rows and showing
        /// checked rows, then reapplies visibility; it sends no request.
        /// </summary>
        public ICommand AddSwatMapsViewerCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                      
                        _showAllRows = !_showAllRows;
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
            foreach (LorbeBexViewersEditor_Row_View_ViewModel item in Companies)
            {
                // Example: with _showAllRows false, a checked row shows and an unchecked row is
                // hidden; with it true, every row shows. ShowRow is written only when it differs.
                bool show = _showAllRows || item.IsChecked;
                if (item.ShowRow != show)
                {
                    item.ShowRow = show;
                }
            }
        }

        /// <summary>
        /// Called on each checkbox change; the row's new IsChecked value chooses between the add
        /// and the remove request.
        /// </summary>
        public void IsCheckedChanged(LorbeBexViewersEditor_Row_View_ViewModel rowViewModel)
        {
            if (_restoringCheckedState)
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
            return typeof(LorbeBexViewersEditor_View);
        }

        /// <summary>
        /// Puts the row's checkbox back to the given state without sending another request.
        /// </summary>
        private void RestoreCheckedState(LorbeBexViewersEditor_Row_View_ViewModel viewModel, bool isChecked)
        {
            _restoringCheckedState = true;
            try
            {
                viewModel.IsChecked = isChecked;
            }
            finally
            {
                _restoringCheckedState = false;
            }
        }

        /// <summary>
        /// The request runs on a thread-pool task that fills result, and the continuation is
        /// scheduled on the synchronization context captured here, so this must be called on the UI
        /// thread. If the request throws, the task faults and result stays null. The continuation
        /// still runs because no continuation options are given, and it handles that case as the
        /// null result.
        /// </summary>
        private void RemoveSwatMapsViewer(LorbeBexViewersEditor_Row_View_ViewModel viewModel)
        {
            AdminRemoveLorbeBexViewerResultDTO result = null;

            Task.Run(async () =>
            {
                result = await AdminRemoveLorbeBexViewerRequest.AdminRemoveLorbeBexViewer(
                    _serverConnection, _lorbeBexName, viewModel.CompanyID);
            })
            .ContinueWith(t =>
            {
                // A null, an Errors flag or Success false each write a debug line and put the
                // checkbox back, since the server did not change.
                if (result == null)
                {
                    System.Diagnostics.Debug.WriteLine("AdminRemoveLorbeBexViewerRequest failed - result is null");
                    RestoreCheckedState(viewModel, true);
                    return;
                }

                if (result.Errors)
                {
                    System.Diagnostics.Debug.WriteLine("AdminRemoveLorbeBexViewerRequest failed - with an error");
                    RestoreCheckedState(viewModel, true);
                    return;
                }

                if (result.Success == false)
                {
                    System.Diagnostics.Debug.WriteLine("AdminRemoveLorbeBexViewerRequest failed - did not find a location to remove");
                    RestoreCheckedState(viewModel, true);

                    return;
                }

                // On success the row leaves the list entirely instead of staying unchecked, and
                // the parent reloads.
                Companies.Remove(viewModel);
                _parent.GetLorbeBexes();

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Mirrors the remove path, except that a failure returns the checkbox to unchecked.
        /// </summary>
        private void AddSwatMapsViewer(LorbeBexViewersEditor_Row_View_ViewModel viewModel)
        {
            AdminAddLorbeBexViewerResultDTO result = null;

            Task.Run(async () =>
            {
                result = await AdminAddLorbeBexViewerRequest.AdminAddLorbeBexViewer(
                    _serverConnection, _lorbeBexName, viewModel.CompanyID);
            })
            .ContinueWith(t =>
            {
                if (result == null)
                {
                    System.Diagnostics.Debug.WriteLine("AddLorbeBexViewerRequest failed - result is null");
                    RestoreCheckedState(viewModel, false);
                    return;
                }

                if (result.Errors)
                {
                    System.Diagnostics.Debug.WriteLine("AddLorbeBexViewerRequest failed - with an error");
                    RestoreCheckedState(viewModel, false);
                    return;
                }

                if (result.Success == false)
                {
                    System.Diagnostics.Debug.WriteLine("AddLorbeBexViewerRequest failed - did not set location true");
                    RestoreCheckedState(viewModel, false);

                    return;
                }

                // On success the row stays in the list, now checked, and only the parent is
                // reloaded.
                _parent.GetLorbeBexes();

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }


        /// <summary>
        /// Clears the rows through the manager before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Companies);
            base.Dispose();
        }
    }
}
