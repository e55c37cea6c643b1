/*
 * Wraps one filter choice, a string value with a selection flag, and runs the command passed in
 * whenever that flag actually changes. Setting IsSelected to its current value does nothing, so
 * re-applying an unchanged state never triggers the callback.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages
{
    public class AdminTaskBusMessagesFilter_ViewModel : ViewModelBase
    {
        public AdminTaskBusMessagesFilter_ViewModel(string value, ICommand onSelectionChanged)
        {
            Value = value;
            OnSelectionChanged = onSelectionChanged;
        }

        public string Value { get; init; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
                OnSelectionChanged.Execute(null);
            }
        }

        private ICommand OnSelectionChanged { get; set; }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
