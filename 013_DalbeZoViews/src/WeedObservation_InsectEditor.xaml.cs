/*
 * Backs an editor for one insect observation attached to a weed observation.
 * SetInsectObservationDetail must run first: it keeps the detail as the baseline, reaches the crop
 * planting through the detail's weed observation, and fills the insect choices from the crops of
 * that planting's varieties. It fills the distribution choices from a database-wide list, then
 * copies the current values in. Setting InsectName rebuilds Severities for that insect. The pick
 * commands toggle list panels, and each selection command closes its panel and opens the next,
 * going from insect to severity to distribution. Edits reach the database only through
 * SaveChanges, which compares against the baseline first.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class WeedObservation_InsectEditor_ViewModel : ViewModelBase
    {
        private CropRecordsClientDB.DBInfo _dbinfo;
        private CropRecordsClientDB.CropPlanting _cropPlanting;
        private string _country = "Canada";

        public WeedObservation_InsectEditor_ViewModel()
        {
            Insects = new System.ComponentModel.BindingList<string>();
            Stages = new System.ComponentModel.BindingList<string>();
            Severities = new System.ComponentModel.BindingList<string>();
            Distributions = new System.ComponentModel.BindingList<string>();
        }

        /// <summary>
        /// Baseline for ChangesExist, and also the object that SaveChanges changes and saves, so
        /// after a save the comparison finds no differences.
        /// </summary>
        private CropRecordsClientDB.InsectObservationDetail _originalInsectObservationDetail;

        public string InsectName
        {
            get { return _insectName; }
            set 
            { 
                SetProperty(ref _insectName, value, () => InsectName);
                // Runs on every assignment, even when SetProperty sees an unchanged value, so
                // Severities is always rebuilt for the current name. It uses _cropPlanting, which
                // SetInsectObservationDetail assigns before it first sets this property.
                GetCropInsectSeverities(_cropPlanting, value);
            }
        }
        public System.ComponentModel.BindingList<string> Insects { get; set; }

        private string _insectName = "";

        public string Stage
        {
            get { return _stage; }
            set { SetProperty(ref _stage, value, () => Stage); }
        }
        public System.ComponentModel.BindingList<string> Stages { get; set; }

        private string _stage = "";

        public string Severity
        {
            get { return _severity; }
            set { SetProperty(ref _severity, value, () => Severity); }
        }
        public System.ComponentModel.BindingList<string> Severities { get; set; }

        private string _severity = "";

        public string Distribution
        {
            get { return _distribution; }
            set { SetProperty(ref _distribution, value, () => Distribution); }
        }
        public System.ComponentModel.BindingList<string> Distributions { get; set; }

        private string _distribution = "";

        private bool _cropsVisible = false;
        public bool CropsVisible
        {
            get { return _cropsVisible; }
            set { SetProperty(ref _cropsVisible, value, () => CropsVisible); }
        }

        private bool _insectsVisible = false;
        public bool InsectsVisible
        {
            get { return _insectsVisible; }
            set { SetProperty(ref _insectsVisible, value, () => InsectsVisible); }
        }

        private bool _stagesVisible = false;
        public bool StagesVisible
        {
            get { return _stagesVisible; }
            set { SetProperty(ref _stagesVisible, value, () => StagesVisible); }
        }

        private bool _severitiesVisible = false;
        public bool SeveritiesVisible
        {
            get { return _severitiesVisible; }
            set { SetProperty(ref _severitiesVisible, value, () => SeveritiesVisible); }
        }

        private bool _distributionsVisible = false;
        public bool DistributionsVisible
        {
            get { return _distributionsVisible; }
            set { SetProperty(ref _distributionsVisible, value, () => DistributionsVisible); }
        }

        /// <summary>
        /// Order matters here: _cropPlanting is set before InsectName, so the severity rebuild
        /// triggered by the setter uses the right planting, and Severity is assigned only after
        /// that rebuild.
        /// </summary>
        public void SetInsectObservationDetail(CropRecordsApp app, CropRecordsClientDB.InsectObservationDetail insectObservationDetail)
        {
            App = app;
            _dbinfo = insectObservationDetail.DBInfo;
            _originalInsectObservationDetail = insectObservationDetail;

            // The detail only carries a weed observation ID, so the weed observation is loaded to
            // reach the crop planting and its farm's country.
            var weedObservation = new CropRecordsClientDB.WeedObservation(_dbinfo, insectObservationDetail.WeedObservationID);
            _cropPlanting = weedObservation.CropPlanting;
            _country = _cropPlanting.Farm.Country;
            // An empty country string falls back to the same default the field starts with.
            if (_country == "") _country = "Canada";

            // Cleared before refilling so that calling this again does not stack a second copy of
            // the names.
            Insects.Clear();
            InsectName = insectObservationDetail.InsectName;
            var insectnames = new List<string>();
            var cropPlantingVarieties = CropRecordsClientDB.CropPlantingManager.Varieties(_cropPlanting);
            foreach (var cropPlantingVariety in cropPlantingVarieties)
            {
                var cropVariety = cropPlantingVariety.CropVariety;
                if (cropVariety != null)
                {
                    var crop = cropVariety.Crop;
                    if (crop != null)
                    {
                        var cropInsects = CropRecordsClientDB.Crop_Manager.CropInsects(crop);

                        foreach (var cropInsect in cropInsects)
                        {
                            // Several varieties can share a crop, and crops can share insects;
                            // e.g. two varieties of one crop that both list Aphid give a single
                            // Aphid entry.
                            if (insectnames.Contains(cropInsect.InsectName) == false)
                            {
                                insectnames.Add(cropInsect.InsectName);
                            }
                        }
                    }
                }
            }
            // Names are sorted after deduplication, so the list order does not depend on variety
            // or crop order.
            insectnames.Sort();

            foreach (var insectname in insectnames)
            {
                Insects.Add(insectname);
            }
            Distributions.Clear();
            // Distribution choices come from the database as a whole, not from the planting's
            // crops.
            var distributions = CropRecordsClientDB.Common.WeedDistributions(_dbinfo);

            foreach (var distribution in distributions)
            {
                Distributions.Add(distribution.Distribution);
            }
            // Assigned after the InsectName setter has rebuilt Severities for this insect.
            Severity = insectObservationDetail.Severity;
            Distribution = insectObservationDetail.Distribution;

        }


        /// <summary>
        /// Walks the same planting, variety, crop and insect chain as the insect list, keeping
        /// severities only from crop insects whose name equals insectName exactly (case-sensitive).
        /// Severities stay in first-seen order, unsorted, with duplicates dropped; e.g. two crops
        /// whose Aphid entries list Low, High and High, Severe give Low, High, Severe. A name that
        /// matches no crop insect leaves Severities empty.
        /// </summary>
        private void GetCropInsectSeverities(CropRecordsClientDB.CropPlanting cropPlanting, string insectName)
        {
            Severities.Clear();
            var severitys = new List<string>();

            var cropPlantingVarieties = CropRecordsClientDB.CropPlantingManager.Varieties(cropPlanting);
            foreach (var cropPlantingVariety in cropPlantingVarieties)
            {
                var cropVariety = cropPlantingVariety.CropVariety;
                if (cropVariety != null)
                {
                    var crop = cropVariety.Crop;
                    if (crop != null)
                    {
                        var cropInsects = CropRecordsClientDB.Crop_Manager.CropInsects(crop);

                        foreach (var cropInsect in cropInsects)
                        {
                            if (cropInsect.InsectName == insectName)
                            {
                                var cropInsectSeverities = CropRecordsClientDB.CropInsect_Manager.CropInsectSeverities(cropInsect);
                                foreach (var cropInsectSeveriy in cropInsectSeverities)
                                {
                                    if (severitys.Contains(cropInsectSeveriy.Severity) == false)
                                    {
                                        severitys.Add(cropInsectSeveriy.Severity);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            foreach (var severity in severitys)
            {
                Severities.Add(severity);
            }
        }


        private System.Windows.Input.ICommand _pickInsectCommand;
        public ICommand PickInsectCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance; the other command properties below follow the same pattern.
                return _pickInsectCommand ?? (_pickInsectCommand = new DelegateCommand(PickInsectAction));
            }
        }

        private void PickInsectAction()
        {
            // Each press flips the panel, so a second press hides it again.
            InsectsVisible = !InsectsVisible;
        }
        private System.Windows.Input.ICommand _pickSeverityCommand;
        public ICommand PickSeverityCommand
        {
            get
            {
                return _pickSeverityCommand ?? (_pickSeverityCommand = new DelegateCommand(PickSeverityAction));
            }
        }
        private void PickSeverityAction()
        {
            SeveritiesVisible = !SeveritiesVisible;
        }

        private System.Windows.Input.ICommand _pickDistributionCommand;
        public ICommand PickDistributionCommand
        {
            get
            {
                return _pickDistributionCommand ?? (_pickDistributionCommand = new DelegateCommand(PickDistributionAction));
            }
        }
        private void PickDistributionAction()
        {
            DistributionsVisible = !DistributionsVisible;
        }




        private CropRecordsWPF.RelayCommand<string> _insectSelectedCommand;
        public RelayCommand<string> InsectSelectedCommand
        {
            get
            {
                return _insectSelectedCommand ?? (_insectSelectedCommand = new RelayCommand<string>(InsectSelectedPressed));
            }
        }
        /// <summary>
        /// Contains no await, so it completes synchronously. Setting InsectName rebuilds Severities
        /// before the severity panel opens, so the panel shows the choices for the insect just
        /// picked.
        /// </summary>
        private async System.Threading.Tasks.Task InsectSelectedPressed(string insectname)
        {
            InsectName = insectname;
            InsectsVisible = false;
            SeveritiesVisible = true;
        }

        private CropRecordsWPF.RelayCommand<string> _severitySelectedCommand;
        public RelayCommand<string> SeveritySelectedCommand
        {
            get
            {
                return _severitySelectedCommand ?? (_severitySelectedCommand = new RelayCommand<string>(SeveritySelectedPressed));
            }
        }
        /// <summary>
        /// Second step of the chain: closes the severity panel and moves the user on to
        /// distributions.
        /// </summary>
        private async System.Threading.Tasks.Task SeveritySelectedPressed(string severity)
        {
            Severity = severity;
            SeveritiesVisible = false;
            DistributionsVisible = true;
        }


        private CropRecordsWPF.RelayCommand<string> _distributionSelectedCommand;
        public RelayCommand<string> DistributionSelectedCommand
        {
            get
            {
                return _distributionSelectedCommand ?? (_distributionSelectedCommand = new RelayCommand<string>(DistributionSelectedPressed));
            }
        }
        /// <summary>
        /// Last step of the chain; it only closes its own panel and opens nothing else.
        /// </summary>
        private async System.Threading.Tasks.Task DistributionSelectedPressed(string distribution)
        {
            Distribution = distribution;
            DistributionsVisible = false;
        }



        public void SaveChanges()
        {
            // Returns without calling Save when all three values still match the baseline.
            if (!ChangesExist()) return;

            // Update the underlying InsectObservationDetail with the user's edits.
            _originalInsectObservationDetail.Distribution = Distribution;
            _originalInsectObservationDetail.InsectName = InsectName;
            _originalInsectObservationDetail.Severity = Severity;
            // All three fields are written before a single Save call, so they are persisted
            // together.
            _originalInsectObservationDetail.Save();
        }

        public bool ChangesExist()
        {
            // Plain string equality, so any difference, including case or whitespace, counts as a
            // change.
            if (Distribution != _originalInsectObservationDetail.Distribution) return true;
            if (InsectName != _originalInsectObservationDetail.InsectName) return true;
            if (Severity != _originalInsectObservationDetail.Severity) return true;

            return false;
        }



        private System.Windows.Input.ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new DelegateCommand(SaveCommandAction));
            }
        }
        private void SaveCommandAction()
        {
            // Saves first, so the window closes only after the edits are written.
            SaveChanges();
            this.CloseParentWindow();
        }
        private System.Windows.Input.ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                // Cancel goes straight to CloseParentWindow without calling SaveChanges.
                return _cancelCommand ?? (_cancelCommand = new DelegateCommand(this.CloseParentWindow));
            }
        }

        
        /// <summary>
        /// Asks only when ChangesExist is true; Yes saves and No discards the edits. It always
        /// returns true, so closing is never refused.
        /// </summary>
        public override bool WindowWillClose()
        {
            if (ChangesExist() && MessageBox.Show("Save Changes?", "Unsaved Changes Found", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                SaveChanges();
            }

            return true;
        }
    }
}
