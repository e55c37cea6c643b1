/*
 * Settings view model that lets the user pick a default crop year and turn registry entries on or
 * off. Both constructor dependencies are kept for the object's lifetime. SetApp must run after
 * construction: it loads the stored year, fills the CropYears list and reads whether the
 * command-prompt entry is installed. Edits flow back through the CropYear and CommandPromptHere
 * setters, which save to ClientDeviceUser or call CropRecordsRegistry. The two Windows Explorer
 * commands call the registry directly.
 */
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.Main.MainSettings
{
    [BRAMETORTransient]
    public class MainSettings_ViewModel : ViewModelBase
    {
        /************************************************************************************/
        #region Properties
        private readonly CropRecordsRegistry _cropRecordsRegistry;
        /// <summary>
        /// Shared user-settings object. CropYear reloads it before comparing, so the comparison
        /// uses the latest saved values.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;

        /// <summary>
        /// Kept as text so the view can hold whatever was typed or selected, even when it is not a
        /// number.
        /// </summary>
        private string _cropYear = "";
        private bool _commandPromptHere = false;
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Constructors
        public MainSettings_ViewModel(CropRecordsRegistry cropRecordsRegistry, ClientDeviceUser clientDeviceUser)
        {
            _cropRecordsRegistry = cropRecordsRegistry;
            _clientDeviceUser = clientDeviceUser;
            HeaderText = "Settings";
        }
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;

            // The fields are written directly here instead of through the setters. That way
            // loading the stored values neither saves the user settings nor adds or removes a
            // registry entry. The explicit RaisePropertyChanged calls then update the view.
            _cropYear = _clientDeviceUser.DefaultCropYear.ToString();
            RaisePropertyChanged("CropYear");

            GetCropYears();
            _commandPromptHere = _cropRecordsRegistry.CommandPromptHereInstalled();
            RaisePropertyChanged("CommandPromptHere");
        }
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Instance Properties
        public string CropYear
        {
            get { return _cropYear; }
            // Only text that parses as an int is saved. For example, "abc" stays in _cropYear and
            // is shown, but DefaultCropYear is left unchanged. Save runs only when the reloaded
            // value differs, so choosing the current year again writes nothing.
            set
            {
                _cropYear = value;
                int year = 0;
                if (int.TryParse(_cropYear, out year))
                {
                    _clientDeviceUser.Reload();
                    if (_clientDeviceUser.DefaultCropYear != year)
                    {
                        _clientDeviceUser.DefaultCropYear = year;
                        _clientDeviceUser.Save();
                    }
                }
                RaisePropertyChanged("CropYear");
            }
        }
        public bool CommandPromptHere
        {
            get { return _commandPromptHere; }
            // Calls AddCommandPromptHere or RemoveCommandPromptHere on every set, even when the
            // value has not changed, so writing the same value again repeats the registry call.
            set
            {
                _commandPromptHere = value;
                RaisePropertyChanged("CommandPromptHere");

                if (_commandPromptHere)
                    _cropRecordsRegistry.AddCommandPromptHere();
                else
                    _cropRecordsRegistry.RemoveCommandPromptHere();
            }
        }

        public BindingList<UnLinkedComboBoxTextViewModel> CropYears { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Methods
        private void GetCropYears()
        {
            ViewModelBase_Manager.ClearBindingList(this.CropYears);

            // For a current year N, the loop starts at N+1 and continues while i > N-10. That
            // gives N+1 down to N-9: eleven entries, newest first.
            int theyear = System.DateTime.Now.Year + 1;
            for (int i = theyear; i > (System.DateTime.Now.Year - 10); i--)
            {
                this.CropYears.Add(new UnLinkedComboBoxTextViewModel(i.ToString()));
            }
        }
        #endregion
        /************************************************************************************/

        /****************************************************************************/
        #region Commands
        public RelayCommand<ViewModelBaseWPF> DefaultCropYearSelectedCommand
        {
            get
            {
                // Assigns through the CropYear property so the parse-and-save path runs. A
                // parameter of any other type, or null, fails the is test and is ignored.
                return new RelayCommand<ViewModelBaseWPF>(async viewModelBase =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel unLinkedComboBoxTextViewModel = viewModelBase as UnLinkedComboBoxTextViewModel;
                        this.CropYear = unLinkedComboBoxTextViewModel.Text;
                    }
                });
            }
        }


        public ICommand AddFileSyncToWindowsExplorerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _cropRecordsRegistry.AddCropRecordsFileSyncShell();
                });
            }
        }
        public ICommand RemoveFileSyncFromWindowsExplorerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _cropRecordsRegistry.RemoveCropRecordsFileSyncShell();
                });
            }
        }
        #endregion
        /****************************************************************************/

        /************************************************************************************/
        #region ViewModelBase
        public override Type WPFViewType()
        {
            return typeof(MainSettings_View);
        }
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
        /************************************************************************************/
    }
}
