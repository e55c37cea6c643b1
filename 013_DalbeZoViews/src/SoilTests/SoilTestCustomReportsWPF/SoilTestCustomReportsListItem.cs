/*
 * List item pairing one soil-test report format with a selection flag. It raises PropertyChanged
 * itself rather than through a shared base view model. Both setters notify on every assignment,
 * even when the value is unchanged.
 */
using System.ComponentModel;

namespace DalbeZo.Views.SoilTests.SoilTestCustomReportsWPF
{
    public class SoilTestCustomReportsListItem : INotifyPropertyChanged
    {
        private CropRecordsClientDB.SoilTestReportFormat _soilTestReportFormat;
        private bool _isSelected;

        public SoilTestCustomReportsListItem(CropRecordsClientDB.SoilTestReportFormat soilTestReportFormat)
        {
            _soilTestReportFormat = soilTestReportFormat;
        }

        public CropRecordsClientDB.SoilTestReportFormat SoilTestReportFormat
        {
            get { return _soilTestReportFormat; }
            set
            {
                _soilTestReportFormat = value;
                OnPropertyChanged("SoilTestReportFormat");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// A null name tells listeners that every property changed. Both setters here pass explicit
        /// names.
        /// </summary>
        protected virtual void OnPropertyChanged(string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
