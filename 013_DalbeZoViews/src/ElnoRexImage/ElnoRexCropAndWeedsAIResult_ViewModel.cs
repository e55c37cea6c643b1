/*
 * Holds one crop-and-weeds AI result for display: farm, position, percent coverage, processing
 * date, crop, and the mask image with its storage names. IsOverlayed is the only property that
 * raises change notification. The other properties are plain auto-properties, so changing them
 * after binding does not refresh a bound view.
 */
using CropRecordsPCL.Models;
using System;

namespace DalbeZo.Views.ElnoRexImage
{
    public class ElnoRexCropAndWeedsAIResult_ViewModel : ViewModelBase
    {
        public string Model { get; set; } = string.Empty;
        public IClientDeviceUser ClientDeviceUser { get; set; }
        public string DetectionType { get; set; } = string.Empty;
        public string ElnoRexName { get; set; } = string.Empty;
        public string BucketName { get; set; } = string.Empty;
        public string MaskImage { get; set; } = string.Empty;

        public event EventHandler? IsOverlayChanged;
        /// <summary>
        /// This method raises the IsOverlayChanged Event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void RaiseIsOverlayChanged(EventArgs e)
        {
            // The null-conditional call does nothing when no handler is subscribed.
            IsOverlayChanged?.Invoke(this, e);
        }
        private bool isOverlayed;
        public bool IsOverlayed
        {
            get { return isOverlayed; }
            set
            {
                // Assigning the current value returns here, so a repeated write raises neither
                // notification. A real change updates the field, notifies the binding, and then
                // raises IsOverlayChanged, in that order.
                if (isOverlayed == value) return;
                isOverlayed = value; RaisePropertyChanged("IsOverlayed");
                RaiseIsOverlayChanged(new EventArgs());
            }
        }

        public Guid FarmID { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double PercentCoverage {  get; set; }
        public string ProcessingDate { get; set; }
        public string Crop { get; set; }
        public ViewModelBase Parent { get; set; }

        public ElnoRexCropAndWeedsAIResult_ViewModel()
        {


        }
    }
}
