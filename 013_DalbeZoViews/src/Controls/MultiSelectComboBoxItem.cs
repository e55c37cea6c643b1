/*
 * Wraps an item of any type with a display string and a selection flag for a multi-select combo
 * box, and raises PropertyChanged only when a value actually changes. The constructor sets the
 * fields directly, so no events fire during creation.
 */
using System.ComponentModel;

namespace DalbeZo.Views.Controls;

public class MultiSelectComboBoxItem<T> : INotifyPropertyChanged {
    private string _value;
    private T _item;
    private bool _isSelected;

    public MultiSelectComboBoxItem(string value, bool isSelected, T item) {
        _value = value;
        _item = item;
        _isSelected = isSelected;
    }

    public string Value {
        get { return _value; }
        set {
            if (_value != value) {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }

    public bool IsSelected {
        get { return _isSelected; }
        set {
            if (_isSelected != value) {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }

    public T Item {
        get { return _item; }
        set {
            // object.Equals handles null on either side and uses the item type's own equality, so
            // assigning an equal item raises nothing.
            if (!object.Equals(_item, value)) {
                _item = value;
                OnPropertyChanged("Item");
            }
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
