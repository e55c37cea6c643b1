/*
 * A bindable checkbox entry pairing display text with a value, whose checked state notifies bound
 * views when it changes.
 */
using System.ComponentModel;

namespace DalbeZo.Views.Admin.ElnoRexAdmin
{
	public class CheckboxItem : INotifyPropertyChanged
	{
		public string Display { get; set; }
		public string Value { get; set; }

		private bool _isChecked;
		public bool IsChecked
		{
			get => _isChecked;
			set
			{
				// Raises PropertyChanged on every assignment, even when the value is unchanged.
				_isChecked = value;
				OnPropertyChanged(nameof(IsChecked));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
