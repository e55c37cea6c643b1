/*
 * Wraps one stored FarmSeedingRate as an editable row. SetFarmSeedRate copies the record's System,
 * Rate and RateUnit into backing fields, fills the Systems choices from the record's Category and
 * raises change notifications. After that, each property setter writes a non-empty value that
 * differs from the record straight back to it and saves. Edits therefore persist one property at a
 * time, with no separate save step. The delete command asks for confirmation before deleting the
 * record.
 */
using System;
using System.ComponentModel;
using CropRecordsClientDB;
using System.Windows.Input;
using CropRecordsWPF;
using System.Windows;
using Field = CropRecordsClientDB.Field;

namespace DalbeZo.Views.FarmView.VariableRateSetting {
    public class FarmVariableRateSettings_FarmSeedingRate_ViewModel : ViewModelBase {
        /// <summary>
        /// Copied from the record in SetFarmSeedRate and stays Guid.Empty until then.
        /// </summary>
        public System.Guid FarmSeedingRateID = Guid.Empty;
        private FarmSeedingRate farmseedingrate;
        private FarmVariableRateSettingsView_ViewModel parentViewModel;
        private DBInfo dbinfo;
        private Farm_Desktop farm;
        private string system;
        private string rate;
        private string rateunit;

        public FarmVariableRateSettings_FarmSeedingRate_ViewModel() {

            Systems = new BindingList<string>();

        }
        public string System {
            get {
                return system;
            }
            set {
                system = value;
                // Empty strings and unchanged values are not written. For example, selecting "RR"
                // when the record already holds "RR" triggers no save.
                if (this.System != "" && this.farmseedingrate.System != this.System) {
                    this.farmseedingrate.System = this.System;
                    this.farmseedingrate.Save();
                }
            }
        }
        public string Rate {
            get {
                return rate;
            }
            set {
                rate = value;
                this.OnPropertyChanged("Rate");
                // Each real change saves immediately. Before SetFarmSeedRate, when the record is
                // null, or for an empty string, only the field shown in the view changes.
                if (this.Rate != "" && this.farmseedingrate != null && this.farmseedingrate.Rate != this.Rate) {
                    this.farmseedingrate.Rate = this.Rate;
                    this.farmseedingrate.Save();
                }
            }
        }
        public string RateUnit {
            get {
                return rateunit;
            }
            set {
                rateunit = value;
                this.OnPropertyChanged("RateUnit");
                if (this.RateUnit != "" && this.farmseedingrate != null && this.farmseedingrate.RateUnit != this.RateUnit) {
                    this.farmseedingrate.RateUnit = this.RateUnit;
                    this.farmseedingrate.Save();
                }
            }
        }

        public BindingList<string> Systems { get; set; }

        /// <summary>
        /// Assigns the backing fields instead of the properties, so loading the record does not go
        /// through the setters' save path. The three notifications afterwards refresh the bound
        /// controls.
        /// </summary>
        public void SetFarmSeedRate(FarmSeedingRate farmseedingrate, FarmVariableRateSettingsView_ViewModel parentViewModel) {
            this.farmseedingrate = farmseedingrate;
            this.FarmSeedingRateID = farmseedingrate.FarmSeedingRateID;
            this.parentViewModel = parentViewModel;
            this.dbinfo = parentViewModel.App.NavigationState.dbinfo;
            this.farm = parentViewModel.farm;
            this.system = farmseedingrate.System;
            this.rate = farmseedingrate.Rate;
            this.rateunit= farmseedingrate.RateUnit;  
            this.GetSystems(farmseedingrate.Category);
            this.OnPropertyChanged("System");
            this.OnPropertyChanged("Rate");
            this.OnPropertyChanged("RateUnit");

        }
        /// <summary>
        /// Only "Canola" and "Cereal" produce choices; any other category leaves the list empty.
        /// Clearing first stops repeated calls from duplicating entries.
        /// </summary>
        private void GetSystems(string category) {
            this.Systems.Clear();
            if (category == "Canola") {
                this.Systems.Add("RR");
                this.Systems.Add("LL");
                this.Systems.Add("CL");
            }
            if (category == "Cereal") {
                    this.Systems.Add("Wheat");
                    this.Systems.Add("Barley");
                    this.Systems.Add("Oats");
            }
        }        
        


        // Delete button for Farm Seeding Rate
        private ICommand deleteFarmSeedRateCommand;
        public ICommand DeleteFarmSeedRateCommand {
            get {
                return deleteFarmSeedRateCommand ?? (deleteFarmSeedRateCommand = new DelegateCommand(this.DeleteFarmSeedRateAction));
            }
        }
        /// <summary>
        /// Acts only on a Yes answer, and only when a record has been set; the row view model
        /// itself stays in place.
        /// </summary>
        private void DeleteFarmSeedRateAction() {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes) {
                if (this.farmseedingrate != null) {
                    this.farmseedingrate.Delete();
                   
                }
            }
        }
    }
}
