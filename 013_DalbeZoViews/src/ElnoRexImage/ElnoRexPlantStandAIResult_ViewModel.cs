/*
 * Holds one plant-stand detection result for display: farm ID, model, coordinates, counts and
 * rates kept as strings, raw data, and mask image names. The IsOverlayed and ShowBoxes toggles
 * each notify bindings and then raise the shared IsOverlayChanged event, so one handler can redraw
 * when either changes. Other properties are plain auto-properties whose later changes are not
 * announced.
 */
using System;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.ElnoRexImage
{
    public class ElnoRexPlantStandAIResult_ViewModel : ViewModelBase
    {
        public IClientDeviceUser ClientDeviceUser { get; set; }
        /// <summary>
        /// Both toggles raise this event with no data, so a handler must read IsOverlayed and
        /// ShowBoxes itself.
        /// </summary>
        public event EventHandler IsOverlayChanged;
        protected virtual void RaiseIsOverlayChanged(EventArgs e) => IsOverlayChanged?.Invoke(this, e);

        private bool isOverlayed = false;
        public bool IsOverlayed
        {
            get => isOverlayed;
            set
            {
                // Assigning the current value returns early, so neither notification fires without
                // a real change.
                if (isOverlayed == value) return;
                isOverlayed = value;
                RaisePropertyChanged("IsOverlayed");
                RaiseIsOverlayChanged(new EventArgs());
            }
        }

        private bool _showBoxes = false;
        public bool ShowBoxes
        {
            get { return _showBoxes; }
            set
            {
                if (_showBoxes == value) return;
                _showBoxes = value;
                RaisePropertyChanged("ShowBoxes");
                RaiseIsOverlayChanged(EventArgs.Empty);
            }
        }



        public Guid FarmID { get; set; }
        public string Model { get; set; } = string.Empty;
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public string TotalPlants { get; set; }
        public string PlantsPerAcre { get; set; }
        public string PlantsPerSqft { get; set; }
        public string PlantsPerFoot { get; set; }
        public string ProcessingDate { get; set; }
        public string Flag { get; set; }
        public string Crop { get; set; }
        public string RawPlantStandData { get; set; }

        /// <summary>
        /// These start as empty strings rather than null, unlike the count strings above.
        /// </summary>
        public string DetectionType { get; set; } = string.Empty;
        public string ElnoRexName { get; set; } = string.Empty;
        public string BucketName { get; set; } = string.Empty;
        public string MaskImage { get; set; } = string.Empty;
        public string MaskImageBox { get; set; } = string.Empty;
        public ViewModelBase Parent { get; set; }
    }
}
