using System;

namespace DalbeZo.Views.Admin.ElnoRexAdmin
{
    /// <summary>
    /// in order to show a list of operation days with checkboxes, we need a view model to represent each day.
    /// This class encapsulates the date and a boolean indicating whether it's selected.
    /// </summary>
    public class ElnoRexOperationDayViewModel : ViewModelBase
    {
        private DateTime _operationDay;
        private bool _isSelected;
        private long _imageCount;
        private bool _merged;
        public ElnoRexOperationDayViewModel(DateTime operationDay, bool isSelected, long imageCount, bool merged)
        {
            _operationDay = operationDay;
            // Set through the property, so a change notification is raised. No view is bound to it
            // yet during construction.
            IsSelected = isSelected;
            ImageCount = imageCount;
            // True when this day equals the start or end date of a merged map.
            Merged = merged;
        }

        public DateTime OperationDay
        {
            get
            {
                return _operationDay;
            }
            set
            {
                _operationDay = value;
                RaisePropertyChanged(nameof(OperationDay));
            }
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public long ImageCount
        {
            get => _imageCount;
            set
            {
                _imageCount = value;
                RaisePropertyChanged(nameof(ImageCount));
            }
        }

        public bool Merged
        {
            get => _merged;
            set
            {
                _merged = value;
                RaisePropertyChanged(nameof(Merged));
            }
        }
    }
}
