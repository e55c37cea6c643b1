/*
 * Row view model for one VRZoneObservation in a list of observations that can be added to a
 * report. LoadVRZoneObservation stores the observation, sets the row's selection state and fills
 * the display strings. Each property setter raises a change notification so the row's bindings
 * refresh.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.Reports.VRZoneReportsWPF
{
    public class VRZoneReportAddObservations_ObservationRow_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Public field, null until LoadVRZoneObservation sets it.
        /// </summary>
        public VRZoneObservation vrZoneObservation;

        private bool checkBoxIsEnabled;
        public bool CheckBoxIsEnabled
        {
            get { return checkBoxIsEnabled; }
            set
            {
                checkBoxIsEnabled = value;
                OnPropertyChanged("CheckBoxIsEnabled");
            }
        }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private string obsField;

        public string ObsField
        {
            get { return obsField; }
            set
            {
                obsField = value;
                OnPropertyChanged("ObsField");
            }
        }

        private string obsCrops;

        public string ObsCrops
        {
            get { return obsCrops; }
            set { obsCrops = value;
                OnPropertyChanged("ObsCrops");
            }
        }

        private string obsDate;

        public string ObsDate
        {
            get { return obsDate; }
            set { obsDate = value;
                OnPropertyChanged("ObsDate");
            }
        }

        private string allReadyExistText;

        public string AllReadyExistText
        {
            get { return allReadyExistText; }
            set
            {
                allReadyExistText = value;
                OnPropertyChanged("AllReadyExistText");
            }
        }

        

        public VRZoneReportAddObservations_ObservationRow_ViewModel()
        {

        }

        /// <summary>
        /// An observation already on the report starts unticked, with its checkbox disabled and the
        /// text "Already Added". Any other observation starts ticked and enabled, with empty text.
        /// The observation's Field and CropPlanting must be set, because members of both are read.
        /// </summary>
        public void LoadVRZoneObservation(VRZoneObservation vrZoneObservation, bool alreadyOnReport)
        {
            this.vrZoneObservation = vrZoneObservation;
            IsSelected = !alreadyOnReport;
            CheckBoxIsEnabled = !alreadyOnReport;
            AllReadyExistText = alreadyOnReport ? "Already Added" : "";

            ObsField = this.vrZoneObservation.Field.FieldName;
            ObsCrops = this.vrZoneObservation.CropPlanting.CropsAndVarietiesPlantedString();
            // The stored ticks are read as UTC. They are formatted as the current culture's
            // abbreviated month name, a two-digit day and a four-digit year.
            ObsDate = new DateTime(this.vrZoneObservation.ObservationDateTicks, DateTimeKind.Utc).ToString("MMM dd yyyy");

        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
