/*
 * Hides Dictionary's Add, TryAdd, Remove and Clear with versions that raise change events after
 * the base call succeeds, and a failed TryAdd or Remove raises nothing. Because these members hide
 * rather than override, only calls made through this type raise the events, and the indexer setter
 * is not hidden.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CropRecordsWPF
{
	/// <summary>
	/// A dictionary that tells bound lists when its entries change (a reset on every add, remove or clear).
	/// </summary>
	public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public new void Add(TKey key, TValue value)
		{
			base.Add(key, value);
			OnChanged();
		}

		public new bool TryAdd(TKey key, TValue value)
		{
			if (!base.TryAdd(key, value))
				return false;
			OnChanged();
			return true;
		}

		public new bool Remove(TKey key)
		{
			if (!base.Remove(key))
				return false;
			OnChanged();
			return true;
		}

		public new void Clear()
		{
			base.Clear();
			OnChanged();
		}

		private void OnChanged()
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Values"));
			// A Reset is raised instead of a per-item event, so listeners reload the whole set.
			// Count and Values are announced for bindings to those properties.
			CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
