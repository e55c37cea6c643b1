/*
 * Shows in-progress ElnoRex operations as one row per operation date and field. SetApp starts the
 * work: it stores the app, the optional name and the administrator flag, then loads through one of
 * two server requests chosen by LoadOperations. Both requests feed SetResults, which groups the
 * operations into row view models, filters them by name when asked and replaces the bound
 * collection on the UI thread; a null or unsuccessful response goes to SetFailedToLoad instead.
 * The view class only loads its XAML and applies the current theme.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexOperationStatus
{
    /// <summary>
    /// Interaction logic for ElnoRexOperationStatus_View.xaml
    /// </summary>
    public partial class ElnoRexOperationStatusView : UserControl
    {
        public ElnoRexOperationStatusView()
        {
            InitializeComponent();

            // Apply the current theme
            ApplicationThemeManager.Apply(this);
        }
    }

    [SRDITransient]
    public class ElnoRexOperationStatus_ViewModel : ViewModelBase
    {
        MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Set by SetFailedToLoad when a request returns null or reports failure.
        /// </summary>
        public bool FailedToLoad { get; set; }

        public ElnoRexOperationStatus_ViewModel(MELLAREXServerConnection serverConnection)
        
        {
            this._serverConnection = serverConnection;
            this._elnoRexOperationsViewModels = new ObservableCollection<ElnoRexOperationStatus_Row_ViewModel>();
            _elnoRexName = string.Empty;
        }

        int _selectedAddElnoRexsValue = 0;

        public override Type WPFViewType()
        {
            return typeof(ElnoRexOperationStatusView);
        }

        public ObservableCollection<ElnoRexOperationStatus_Row_ViewModel> _elnoRexOperationsViewModels;

        public ObservableCollection<ElnoRexOperationStatus_Row_ViewModel> ElnoRexOperationsViewModels
        {
            get
            {
                return _elnoRexOperationsViewModels;
            }
            set
            {
                SetProperty(ref _elnoRexOperationsViewModels, value);
            }
        }

        private string _elnoRexName;

        public string ElnoRexName
        {
            get { return _elnoRexName; }
            set { SetProperty(ref _elnoRexName, value); }
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            set
            {
                SetProperty(ref _isLoading, value);
            }
        }

        private bool _isAdministratorMode;

        public bool IsAdministratorMode
        {
            get
            {
                return _isAdministratorMode;
            }
            set
            {
                SetProperty(ref _isAdministratorMode, value);
            }
        }

        ///<summary>
        /// ShowElnoRexName Properties
        /// Determines showing ElnoRexName, workers will only see results for their ElnoRexs,
        /// Admins will see all ElnoRexs unless they place a filter on which ElnoRex they want results for.
        ///</summary>
        public bool ShowElnoRexName 
        {
            // Derived from IsAdministratorMode on each read, with no stored value of its own.
            get { return !IsAdministratorMode; }
        }

        public async Task SetApp(CropRecordsApp app, bool isAdministratorMode, string elnoRexName = "")
        {
            App = app;
            // IsLoading stays true for the whole load; SetApp clears it after LoadOperations
            // returns, whether or not the request succeeded.
            IsLoading = true;
            // The name must be stored before LoadOperations, which uses it to choose the request
            // and later the filter.
            _elnoRexName = elnoRexName;
            IsAdministratorMode = isAdministratorMode;
            HeaderText = "ElnoRex Operations In-Progress";
            await LoadOperations();
            IsLoading = false;
        }

        /// <summary>
        /// Only an administrator with no camera name gets every camera's operations. Anyone else,
        /// including an administrator who gave a name, gets the per-user request, which is then
        /// filtered by name when one was given.
        /// </summary>
        private async Task LoadOperations()
        {
            if (string.IsNullOrWhiteSpace(ElnoRexName) && IsAdministratorMode)
            {
                await GetAllElnoRexOperationsInProgress();
            }
            else
            {
                await GetElnoRexOperationsInProgressForElnoRex();
            }
        }

        private async Task GetAllElnoRexOperationsInProgress()
        {
            // Administrator path: results are passed on without any name filter.
            var result = await AdminGetElnoRexOperationsRequest.AdminGetElnoRexOperations(_serverConnection);
            if (result != null && result.Success)
            {
                SetResults(result.Data);
            }
            else
            {
                SetFailedToLoad();
            }
        }

        private async Task GetElnoRexOperationsInProgressForElnoRex()
        {
            var result = await GetElnoRexOperationsInProgressForUserRequest.GetElnoRexOperationsInProgressForUser(_serverConnection);
            if (result != null && result.Success)
            {
                // Passing true lets SetResults apply the name filter, which it does only when a
                // name was given.
                SetResults(result.Data, true);
            }
            else
            {
                SetFailedToLoad();
            }
        }

        private void SetResults(List<ServerSync_Admin_ElnoRex_ElnoRexOperation> operations, bool filterByElnoRexName = false)
        {
            // Operations on the same date and field merge into one row, e.g. ElnoRexs A and B with
            // 10 and 5 images processed become one row named "A, B" with 15 processed; field, farm
            // and company come from the first operation in the group, and Errors is true if any
            // operation had errors.
            var elnoRexOperationViewModelList = operations
                .GroupBy(s => new { s.OperationDate, s.FieldId })// Group s operations by OperationDate and FieldId
                .Select(g => new ElnoRexOperationStatus_Row_ViewModel
                {
                    ElnoRexNames = string.Join(", ", g.Select(op => op.ElnoRexName)), // Concatenate ElnoRexNames within the group
                    OperationDate = g.Key.OperationDate,
                    FieldId = g.Key.FieldId,
                    FieldName = g.First().FieldName,
                    FarmId = g.First().FarmId,
                    FarmName = g.First().FarmName,
                    CompanyId = g.First().CompanyId,
                    CompanyName = g.First().CompanyName,
                    ImagesProcessed = g.Sum(op => op.ImagesProcessed), // total images processed
                    UnprocessedImages = g.Sum(op => op.TotalImages), // total images available
                    Errors = g.Any(op => op.Errors)
                })
                .ToList();

            // A row is kept when one of its comma-split, trimmed names equals ElnoRexName exactly,
            // so A matches "A, B" but not "AB"; the comparison is case-sensitive.
            if (filterByElnoRexName && !string.IsNullOrWhiteSpace(ElnoRexName))
            {
                elnoRexOperationViewModelList = elnoRexOperationViewModelList
                    .Where(vm => vm.ElnoRexNames.Split(',').Select(name => name.Trim()).Contains(ElnoRexName))
                    .ToList();
            }

            // The whole collection is replaced through SetProperty so the binding sees the new
            // rows, which are sorted by OperationDate ascending.
            RunOnUIThread(() =>
            {
                ElnoRexOperationsViewModels = new ObservableCollection<ElnoRexOperationStatus_Row_ViewModel>(
                    elnoRexOperationViewModelList.OrderBy(op => op.OperationDate).ToList()
                );
            });
        }

        private void SetFailedToLoad()
        {
            // Marks the failure and ends the loading state; no rows are set, so any rows from an
            // earlier load remain.
            FailedToLoad = true;
            IsLoading = false;
        }

        public override void Dispose()
        {
            // The row collection is emptied through the shared manager before the base disposal
            // runs.
            ViewModelBase_Manager.ClearObservableCollection(_elnoRexOperationsViewModels);
            base.Dispose();
        }

    }
}
