/*
 * Keeps a read-only collection of history view models in step with an observable collection of
 * history DTOs. The constructor builds one view model per existing DTO, then subscribes to the
 * source's change events. Add, Remove and Reset changes are mirrored into the inner collection at
 * the same positions, and the read-only wrapper passes those changes on to bound views.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.Admin
{
	public class UserEulaHistoryReadOnlyCollection : ReadOnlyObservableCollection<UserEulaHistoryViewModel>
	{
		private readonly ObservableCollection<UserEulaHistoryViewModel> _viewModels;

		public UserEulaHistoryReadOnlyCollection(ObservableCollection<UserEulaHistoryDTO> sourceCollection)
			: base(CreateViewModelCollection(sourceCollection))
		{
			// Items is the collection passed to the base constructor, so editing it updates what
			// this wrapper exposes.
			_viewModels = (ObservableCollection<UserEulaHistoryViewModel>)Items;
			sourceCollection.CollectionChanged += OnSourceCollectionChanged;
		}

		private static ObservableCollection<UserEulaHistoryViewModel> CreateViewModelCollection(ObservableCollection<UserEulaHistoryDTO> sourceCollection)
		{
			var viewModels = new ObservableCollection<UserEulaHistoryViewModel>();
			foreach (var model in sourceCollection)
			{
				var viewModel = new UserEulaHistoryViewModel();
				viewModel.LoadFromDTO(model);
				viewModels.Add(viewModel);
			}
			return viewModels;
		}

		private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (UserEulaHistoryDTO newItem in e.NewItems)
					{
						UserEulaHistoryViewModel viewModel = new UserEulaHistoryViewModel();
						viewModel.LoadFromDTO(newItem);
						_viewModels.Insert(e.NewStartingIndex + e.NewItems.IndexOf(newItem), viewModel);
					}
					break;

				case NotifyCollectionChangedAction.Remove:
					// Removing from the last old index down keeps earlier indices valid: two items
					// removed at index 3 delete position 4, then position 3.
					for (int i = e.OldItems.Count - 1; i >= 0; i--)
					{
						_viewModels.RemoveAt(e.OldStartingIndex + i);
					}
					break;

				case NotifyCollectionChangedAction.Reset:
					_viewModels.Clear();
					var userEulaHistoryListItems = (ObservableCollection<UserEulaHistoryDTO>)sender;
					foreach (var item in userEulaHistoryListItems)
					{
						var viewModel = new UserEulaHistoryViewModel();
						viewModel.LoadFromDTO(item);
						_viewModels.Add(viewModel);
					}
					break;
			}
		}
	}
}
