/*
 * Backs an editor for one disease observation attached to a weed observation.
 * SetDiseaseObservationDetail loads the record and its crop planting, builds a sorted,
 * duplicate-free list of disease names from the crops of the planted varieties, fills the
 * distribution list, and copies the record's values into the editor. Setting DiseaseName rebuilds
 * the severity list from the severities defined for that disease on those crops, so the severity
 * choices follow the chosen disease. Pick commands toggle each list, selection commands step from
 * disease to severity to distribution, and saving writes disease, severity and distribution back
 * only when one of them differs from the record.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class WeedObservation_DiseaseEditor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as "Canada"; SetDiseaseObservationDetail replaces it with the farm's country and
        /// falls back to the same value when that is empty.
        /// </summary>
        private string _country = "Canada";

        private string _diseaseName = "";
        /// <summary>
        /// Every assignment also rebuilds Severities for the new disease from the planting in
        /// _cropPlanting; the current Severity value itself is left as it was.
        /// </summary>
        public string DiseaseName
        {
            get => _diseaseName;
            set
            {
                SetProperty(ref _diseaseName, value, () => DiseaseName);
                // Runs after SetProperty so the rebuilt list matches the name just stored; it
                // reads _cropPlanting, which SetDiseaseObservationDetail assigns before it first
                // sets this property.
                GetCropDiseaseSeverities(_cropPlanting, value);
            }
        }

        public BindingList<string> Diseases { get; set; }

        private string _stage = "";
        public string Stage
        {
            get => _stage;
            set
            {
                SetProperty(ref _stage, value, () => Stage);
            }
        }

        public BindingList<string> Stages { get; set; }

        private string _severity = "";
        public string Severity
        {
            get => _severity;
            set
            {
                SetProperty(ref _severity, value, () => Severity);
            }
        }

        public BindingList<string> Severities { get; set; }

        private string _distribution = "";
        public string Distribution
        {
            get => _distribution;
            set
            {
                SetProperty(ref _distribution, value, () => Distribution);
            }
        }
        public BindingList<string> Distributions { get; set; }

        /// <summary>
        /// Creates the four option lists up front so the view can bind to them before any record is
        /// loaded.
        /// </summary>
        public WeedObservation_DiseaseEditor_ViewModel()
        {
            Diseases = new();
            Stages = new();
            Severities = new();
            Distributions = new();
        }

        private DBInfo _dbinfo = null;
        /// <summary>
        /// Planting of the parent weed observation; GetCropDiseaseSeverities walks its varieties,
        /// so it has to be set before DiseaseName changes.
        /// </summary>
        private CropPlanting _cropPlanting;
        private DiseaseObservationDetail _diseaseObservationDetail;

        private bool _cropsVisible = false;
        private bool _diseasesVisible = false;
        private bool _stagesVisible = false;
        private bool _severitiesVisible = false;
        private bool _distributionsVisible = false;

        #region Properties
        /// <summary>
        /// Each flag shows or hides one option list; the pick commands toggle them and the
        /// selection commands move from one list to the next.
        /// </summary>
        public bool CropsVisible { get => _cropsVisible; set => SetProperty(ref _cropsVisible, value, () => CropsVisible); }
        public bool DiseasesVisible { get => _diseasesVisible; set => SetProperty(ref _diseasesVisible, value, () => DiseasesVisible); }
        public bool StagesVisible { get => _stagesVisible; set => SetProperty(ref _stagesVisible, value, () => StagesVisible); }
        public bool SeveritiesVisible { get => _severitiesVisible; set => SetProperty(ref _severitiesVisible, value, () => SeveritiesVisible); }
        public bool DistributionsVisible { get => _distributionsVisible; set => SetProperty(ref _distributionsVisible, value, () => DistributionsVisible); }
        #endregion Properties

        /// <summary>
        /// Must run before saving or the close check, which read the stored detail. Order matters
        /// here: _cropPlanting is assigned before DiseaseName is set, because that setter rebuilds
        /// Severities from the planting's varieties.
        /// </summary>
        public void SetDiseaseObservationDetail(CropRecordsApp app, DiseaseObservationDetail diseaseObservationDetail)
        {
            App = app;
            _dbinfo = diseaseObservationDetail.DBInfo;
            _diseaseObservationDetail = diseaseObservationDetail;

            WeedObservation weedObservation = new(_dbinfo, diseaseObservationDetail.WeedObservationID);
            _cropPlanting = weedObservation.CropPlanting;
            _country = _cropPlanting.Farm.Country;
            if (_country == "")
            {
                _country = "Canada";
            }

            Diseases.Clear();
            // Setting the name here also fills Severities for this disease, which is why no
            // separate severity load follows.
            DiseaseName = diseaseObservationDetail.DiseaseName;
            // Collects disease names across every variety's crop, skipping varieties that have no
            // crop variety or no crop. Contains is checked before adding, so two varieties of one
            // crop that both list "Rust" add it once.
            List<string> diseaseList = [];
            foreach (CropPlantingVariety cropPlantingVariety in CropPlantingManager.Varieties(_cropPlanting))
            {
                CropVariety cropVariety = cropPlantingVariety.CropVariety;
                if (cropVariety != null)
                {
                    Crop crop = cropVariety.Crop;
                    if (crop != null)
                    {
                        foreach (CropDisease cropDisease in Crop_Manager.CropDiseases(crop))
                        {
                            if (!diseaseList.Contains(cropDisease.DiseaseName))
                            {
                                diseaseList.Add(cropDisease.DiseaseName);
                            }
                        }
                    }
                }
            }
            // Sorted with the default string comparer before being copied into the bound list, so
            // the names appear alphabetically whatever the variety order.
            diseaseList.Sort();
            foreach (string disease in diseaseList)
            {
                Diseases.Add(disease);
            }
            Distributions.Clear();
            foreach (WeedDistribution wd in Common.WeedDistributions(_dbinfo))
            {
                Distributions.Add(wd.Distribution);
            }
            // Copied last so that ChangesExist compares the editor against the record's stored
            // values.
            Severity = diseaseObservationDetail.Severity;
            Distribution = diseaseObservationDetail.Distribution;
        }

        /// <summary>
        /// Get the severities that match the current disease
        /// </summary>
        private void GetCropDiseaseSeverities(CropPlanting cropPlanting, string diseaseName)
        {
            // Cleared first because the list is rebuilt on every DiseaseName assignment; distinct
            // severities for diseaseName across the planting's crops are then added in first-seen
            // order without sorting, and a name that matches no crop disease leaves the list
            // empty.
            Severities.Clear();
            List<string> severityList = [];
            foreach (CropPlantingVariety cropPlantingVariety in CropPlantingManager.Varieties(cropPlanting))
            {
                CropVariety cropVariety = cropPlantingVariety.CropVariety;
                if (cropVariety != null)
                {
                    Crop crop = cropVariety.Crop;
                    if (crop != null)
                    {
                        List<CropDisease> cropDiseases = Crop_Manager.CropDiseases(crop);
                        foreach (CropDisease cropDisease in cropDiseases)
                        {
                            // Exact, case-sensitive match on the name; when several crops list the
                            // same disease, their severities are merged into one list.
                            if (cropDisease.DiseaseName == diseaseName)
                            {
                                List<CropDiseaseSeverity> severities = CropDisease_Manager.CropDiseaseSeverities(cropDisease);
                                foreach (CropDiseaseSeverity cropDiseaseSeverity in severities)
                                {
                                    // Skips a severity already collected from another crop, so
                                    // "Moderate" listed on two crops appears once.
                                    if (!severityList.Contains(cropDiseaseSeverity.Severity))
                                    {
                                        severityList.Add(cropDiseaseSeverity.Severity);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            foreach (string severity in severityList)
            {
                Severities.Add(severity);
            }
        }


        RelayCommand<string> _diseaseSelectedCommand;
        RelayCommand<string> _severitySelectedCommand;
        RelayCommand<string> _distributionSelectedCommand;

        #region Commands
        ICommand _pickDiseaseCommand;
        /// <summary>
        /// Created on first access and cached through ??, so the view gets the same command
        /// instance each time.
        /// </summary>
        public ICommand PickDiseaseCommand => _pickDiseaseCommand ?? (_pickDiseaseCommand = new DelegateCommand(PickDiseaseAction));

        private void PickDiseaseAction()
        {
            DiseasesVisible = !DiseasesVisible;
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
        public RelayCommand<string> DiseaseSelectedCommand => _diseaseSelectedCommand ?? (_diseaseSelectedCommand = new RelayCommand<string>(DiseaseSelectedPressed));

        /// <summary>
        /// Setting DiseaseName rebuilds Severities before the severity list is made visible, so the
        /// list opened next already matches the new disease. No await, so the body runs
        /// synchronously.
        /// </summary>
        private async Task DiseaseSelectedPressed(string diseaseName)
        {
            DiseaseName = diseaseName;
            DiseasesVisible = false;
            SeveritiesVisible = true;
        }

        public RelayCommand<string> SeveritySelectedCommand => _severitySelectedCommand ?? (_severitySelectedCommand = new RelayCommand<string>(SeveritySelectedPressed));

        /// <summary>
        /// Second step: stores the severity, hides its list and opens the distribution list.
        /// </summary>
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
        #endregion Commands

        /// <summary>
        /// Writes only when ChangesExist reports a difference, then copies distribution, disease
        /// name and severity onto the detail and calls its Save.
        /// </summary>
        private void SaveChanges()
        {
            if (!ChangesExist())
            {
                return;
            }

            _diseaseObservationDetail.Distribution = Distribution;
            _diseaseObservationDetail.DiseaseName = DiseaseName;
            _diseaseObservationDetail.Severity = Severity;
            _diseaseObservationDetail.Save();
        }

        /// <summary>
        /// Compares the three saved fields with ordinal, case-sensitive string inequality and
        /// returns at the first mismatch; "Low" against a stored "low" counts as a change.
        /// </summary>
        public bool ChangesExist()
        {
            if (Distribution != _diseaseObservationDetail.Distribution)
            {
                return true;
            }
            if (DiseaseName != _diseaseObservationDetail.DiseaseName)
            {
                return true;
            }
            if (Severity != _diseaseObservationDetail.Severity)
            {
                return true;
            }


            return false;
        }



        ICommand _saveCommand;
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand(SaveCommandAction));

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
