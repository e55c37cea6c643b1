using System.ComponentModel;

namespace DalbeZo.Views.ElnoRex
{
    /// <summary>
    /// Represents a checkbox item with display text and value.
    /// </summary>
    public class CheckboxItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Display is the shown text and Value is the key the caller reads back; both must be set
        /// before use.
        /// </summary>
        public string Display { get; set; } = null!;
        public string Value { get; set; } = null!;
        private bool _isChecked;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Represents a field entry in a combo box with its display name.
    /// </summary>
    public class FieldComboBoxItem
    {
        /// <summary>
        /// A public field, not a property, so WPF bindings cannot reach it; bind to DisplayName.
        /// </summary>
        public CropRecordsClientDB.Field Field = null!;
        public string DisplayName { get; set; } = null!;
    }
}
