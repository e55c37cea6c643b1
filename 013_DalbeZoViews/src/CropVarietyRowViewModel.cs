/*
 * A row model that pairs a CropPlantingVariety record with display strings; it raises
 * PropertyChanged when either display string is set, so bound UI refreshes.
 */
using System.ComponentModel;

namespace DalbeZo.Views
{
    public class CropVarietyRowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Setting this does not raise PropertyChanged, so bound views are not told when the record
        /// is replaced.
        /// </summary>
        public CropRecordsClientDB.CropPlantingVariety CropPlantingVariety { get; set; }

        private string _cropAndVariety;

        public string CropAndVariety
        {
            get => _cropAndVariety;
            set
            {
                // The event fires on every set, even when the new value equals the old one.
                _cropAndVariety = value;
                OnPropertyChanged(nameof(CropAndVariety));
            }
        }
        private string _rate;

        public string Rate
        {
            get => _rate;
            set
            {
                _rate = value;
                OnPropertyChanged(nameof(Rate));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
