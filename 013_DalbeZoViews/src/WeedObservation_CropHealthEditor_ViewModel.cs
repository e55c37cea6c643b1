/*
 * Backs an editor for one crop-health observation attached to a weed observation.
 * SetCropHealthObservationDetail loads the record, fills the crop health, severity and
 * distribution option lists from the database helpers, and copies the record's three values into
 * the editor. Pick commands toggle each option list, and the selected commands set a value and
 * move the user on to the next list in the order crop health, severity, distribution. Save writes
 * the three values back only when one differs from the record, then closes the window, and
 * WindowWillClose offers to save any unsaved difference before letting the window close.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class WeedObservation_CropHealthEditor_ViewModel : ViewModelBase
    {

        /// <summary>
        /// Starts as "Canada"; SetCropHealthObservationDetail replaces it with the farm's country
        /// and falls back to the same value when that is empty.
        /// </summary>
        private string _country = "Canada";

        /// <summary>
        /// Crop health names offered to the user; cleared and refilled on each load, so loading
        /// again on the same instance does not duplicate entries.
        /// </summary>
        public BindingList<string> CropHealths { get; set; } = [];

        private string _cropHealthName = "";
        public string CropHealthName
        {
            get => _cropHealthName;
            set
            {
                SetProperty(ref _cropHealthName, value, () => CropHealthName);
            }
        }

        public BindingList<string> Severities { get; set; } = [];
        private string _severity = "";
        public string Severity
        {
            get => _severity;
            set
            {
                SetProperty(ref _severity, value, () => Severity);
            }
        }
        public BindingList<string> Distributions { get; set; } = [];
        private string _distribution = "";
        public string Distribution
        {
            get => _distribution;
            set
            {
                SetProperty(ref _distribution, value, () => Distribution);
            }
        }

        /// <summary>
        /// Both record fields are set by SetCropHealthObservationDetail; ChangesExist and
        /// SaveChanges read _cropHealthObservationDetail, so that method must run before either of
        /// them.
        /// </summary>
        private DBInfo _dbinfo = null;
        private CropHealthObservationDetail _cropHealthObservationDetail;


        /// <summary>
        /// Each flag shows or hides one option list; the pick commands toggle them and the selected
        /// commands pass from one list to the next.
        /// </summary>
        private bool _cropHealthsVisible = false;
        private bool _severitiesVisible = false;
        private bool _distributionsVisible = false;

        public bool CropHealthsVisible { get => _cropHealthsVisible; set => SetProperty(ref _cropHealthsVisible, value, () => CropHealthsVisible); }
        public bool SeveritiesVisible { get => _severitiesVisible; set => SetProperty(ref _severitiesVisible, value, () => SeveritiesVisible); }
        public bool DistributionsVisible { get => _distributionsVisible; set => SetProperty(ref _distributionsVisible, value, () => DistributionsVisible); }

        /// <summary>
        /// Must be called before saving or closing, because the change check dereferences the
        /// detail stored here. Loads the parent weed observation to reach the farm's country, then
        /// refreshes the three option lists and copies the record's current values into the editor
        /// properties.
        /// </summary>
        public void SetCropHealthObservationDetail(CropRecordsApp app, CropHealthObservationDetail cropHealthObservationDetail)
        {
            App = app;
            _dbinfo = cropHealthObservationDetail.DBInfo;
            _cropHealthObservationDetail = cropHealthObservationDetail;

            WeedObservation weedObservation = new(_dbinfo, cropHealthObservationDetail.WeedObservationID);
            _country = weedObservation.CropPlanting.Farm.Country;
            // An empty country on the farm falls back to "Canada", matching the field's initial
            // value.
            if (_country == "")
            {
                _country = "Canada";
            }

            CropHealths.Clear();
            CropHealthName = cropHealthObservationDetail.CropHealthName;
            foreach (string name in Common.CropHealthNames(_dbinfo, false))
            {
                CropHealths.Add(name);
            }
            Distributions.Clear();
            foreach (WeedDistribution wd in Common.WeedDistributions(_dbinfo))
            {
                Distributions.Add(wd.Distribution);
            }
            Severities.Clear();
            foreach (WeedSeverity ws in Common.WeedSeverities(_dbinfo))
            {
                Severities.Add(ws.Severity);
            }
            // The record's values are copied in so that ChangesExist compares against them; only
            // later picks that differ count as changes.
            Severity = cropHealthObservationDetail.Severity;
            Distribution = cropHealthObservationDetail.Distribution;
        }



        RelayCommand<string> _cropHealthSelectedCommand;
        RelayCommand<string> _severitySelectedCommand;
        RelayCommand<string> _distributionSelectedCommand;

        ICommand _pickCropHealthCommand;
        /// <summary>
        /// Created on first access and cached through ??, so the view gets the same command
        /// instance each time.
        /// </summary>
        public ICommand PickCropHealthCommand => _pickCropHealthCommand ?? (_pickCropHealthCommand = new DelegateCommand(PickCropHealthAction));

        private void PickCropHealthAction()
        {
            CropHealthsVisible = !CropHealthsVisible;
        }

        ICommand _pickSeverityCommand;
        public ICommand PickSeverityCommand => _pickSeverityCommand ?? (_pickSeverityCommand = new DelegateCommand(PickSeverityAction));
        private void PickSeverityAction()
        {
            SeveritiesVisible = !SeveritiesVisible;
        }

        ICommand _pickDistributionCommand;
        public ICommand PickDistributionCommand => _pickDistributionCommand ?? (_pickDistributionCommand = new DelegateCommand(PickDistributionAction));
        private void PickDistributionAction()
        {
            DistributionsVisible = !DistributionsVisible;
        }

        /// <summary>
        /// Selecting a crop health closes its list and opens the severity list, leading the user
        /// through the fields in order.
        /// </summary>
        public RelayCommand<string> CropHealthSelectedCommand => _cropHealthSelectedCommand ?? (_cropHealthSelectedCommand = new RelayCommand<string>(CropHealthSelectedPressed));

        /// <summary>
        /// Contains no await, so the whole body runs synchronously when the command invokes it.
        /// </summary>
        private async Task CropHealthSelectedPressed(string cropHealthName)
        {
            CropHealthName = cropHealthName;
            CropHealthsVisible = false;
            SeveritiesVisible = true;
        }

        public RelayCommand<string> SeveritySelectedCommand => _severitySelectedCommand ?? (_severitySelectedCommand = new RelayCommand<string>(SeveritySelectedPressed));

        private async Task SeveritySelectedPressed(string severity)
        {
            Severity = severity;
            SeveritiesVisible = false;
            DistributionsVisible = true;
        }
        public RelayCommand<string> DistributionSelectedCommand => _distributionSelectedCommand ?? (_distributionSelectedCommand = new RelayCommand<string>(DistributionSelectedPressed));
        /// <summary>
        /// Last step of the chain: stores the distribution and hides its list without opening
        /// another.
        /// </summary>
        private async Task DistributionSelectedPressed(string distribution)
        {
            Distribution = distribution;
            DistributionsVisible = false;
        }

        /// <summary>
        /// Copies the three editor values onto the stored detail and calls its Save, but only when
        /// ChangesExist finds a difference, so an unchanged record is not written.
        /// </summary>
        private void SaveChanges()
        {
            if (!ChangesExist())
            {
                return;
            }

            _cropHealthObservationDetail.Distribution = Distribution;
            _cropHealthObservationDetail.CropHealthName = CropHealthName;
            _cropHealthObservationDetail.Severity = Severity;
            _cropHealthObservationDetail.Save();
        }

        /// <summary>
        /// Compares each editor value with the record using ordinal, case-sensitive string
        /// inequality and returns at the first difference; for example Severity "Low" against a
        /// stored "low" counts as a change.
        /// </summary>
        private bool ChangesExist()
        {
            if(Distribution != _cropHealthObservationDetail.Distribution)
            {
                return true;
            }
            if(CropHealthName != _cropHealthObservationDetail.CropHealthName)
            {
                return true;
            }
            if (Severity != _cropHealthObservationDetail.Severity)
            {
                return true;
            }

            return false;
        }



        ICommand _saveCommad;
        public ICommand SaveCommand => _saveCommad ?? (_saveCommad = new DelegateCommand(SaveCommandAction));

        /// <summary>
        /// Saves before closing, so the detail already holds the edited values when the parent
        /// window is closed.
        /// </summary>
        private void SaveCommandAction()
        {
            SaveChanges();

            CloseParentWindow();
        }


        ICommand _cancelCommand;
        /// <summary>
        /// Cancel saves nothing itself and only closes the parent window.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new DelegateCommand(CloseParentWindow));

        /// <summary>
        /// Prompts only when ChangesExist is true; Yes saves and No discards the edits. Always
        /// returns true, so this check never keeps the window open.
        /// </summary>
        public override bool WindowWillClose()
        {
            if (ChangesExist() && System.Windows.MessageBox.Show("Save Changes?", "Unsaved Changes Found", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                SaveChanges();
            }

            return true;
        }

    }
}
