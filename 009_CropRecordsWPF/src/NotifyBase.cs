/*
 * Base for objects that tell bindings about property changes. SetProperty stores a new value and
 * raises PropertyChanged, naming the calling property through CallerMemberName. When the value
 * equals the old one, it returns false without raising anything.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CropRecordsWPF
{
	public abstract class NotifyBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;

			field = value;
			this.OnPropertyChanged(propertyName);
			return true;
		}
	}
}
