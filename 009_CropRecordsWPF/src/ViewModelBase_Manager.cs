/*
 * Extension helpers for collections of view models. The Clear methods empty a collection and
 * dispose each item. The matching methods remove or refresh items whose ID, or a named Guid
 * property, equals a given value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CropRecordsWPF
{
	public static class ViewModelBase_Manager
	{
		public static void ClearBindingList<Object>(this BindingList<Object> viewModels)
		{
			if (viewModels != null)
				while (viewModels.Count > 0)
				{
					// Items are taken from the front and removed before disposal, so the
					// collection no longer holds an item when its Dispose runs.
					IDisposable disposable = viewModels[0] as IDisposable;
					viewModels.RemoveAt(0);
					if (disposable != null)
						disposable.Dispose();
				}
		}

		public static void ClearObservableCollection<Object>(this ObservableCollection<Object> viewModels)
		{
			if (viewModels != null)
				while (viewModels.Count > 0)
				{
					IDisposable disposable = viewModels[0] as IDisposable;
					viewModels.RemoveAt(0);
					if (disposable != null)
						disposable.Dispose();
				}
		}

		public static void ClearList<Object>(this List<Object> viewModels)
		{
			if (viewModels != null)
				while (viewModels.Count > 0)
				{
					IDisposable disposable = viewModels[0] as IDisposable;
					viewModels.RemoveAt(0);
					if (disposable != null)
						disposable.Dispose();
				}
		}

		public static void RemoveMatchingItems<T>(this BindingList<T> viewModelList, Guid ID)
			where T: ViewModelBaseWPF
		{
			// Matches are gathered first because removing inside the foreach would invalidate the
			// enumerator. Removed items are not disposed.
			List<ViewModelBaseWPF> itemsToRemove = new List<ViewModelBaseWPF>();
			foreach (T vr in viewModelList)
			{
				ViewModelBaseWPF vm = vr;
				if (vm.ID == ID)
					itemsToRemove.Add(vm);
			}

			foreach (ViewModelBaseWPF vr in itemsToRemove)
			{
				var removeItem = (T)(Object)vr;
				viewModelList.Remove(removeItem);
			}
		}
		public static void RefreshMatchingItems<T>(this BindingList<T> viewModelList, Guid ID)
			where T: ViewModelBaseWPF
		{
			foreach (T vr in viewModelList)
			{
				ViewModelBaseWPF vm = vr;
				// The base Refresh throws NotImplementedException, so each match needs an
				// override.
				if (vm.ID == ID)
					vm.Refresh();
			}
		}
		public static void RefreshMatchingItems<T>(this BindingList<T> viewModelList, Guid ID, string idPropName)
			where T :ViewModelBaseWPF
		{
			foreach (T vr in viewModelList)
			{
				ViewModelBaseWPF vm = vr;
				object prop = vm.GetType().GetProperty(idPropName).GetValue(vm);
				// Only a boxed Guid can match; a nullable Guid that holds a value also boxes to
				// Guid.
				if (prop is Guid && (Guid)prop == ID)
					vm.Refresh();
			}
		}
	}
}
