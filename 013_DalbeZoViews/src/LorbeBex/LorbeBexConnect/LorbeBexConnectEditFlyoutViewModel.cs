/*
 * View model for a flyout that edits one LorbeBex row's owner, notes and viewer companies.
 * OpenFlyout copies the row's values into this model's own collections and builds one selectable
 * viewer item for each company. Those items are exposed through a filtered collection view that
 * SearchText narrows. SaveCommand sends the owner and notes to the server and stops if that fails.
 * It then adds and removes viewers as separate requests and finally writes the edited values back
 * into the same row object.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using DynamicData;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	[SRDITransient]
	public class LorbeBexConnectEditFlyoutViewModel : ViewModelBase
	{
		private readonly MELLAREXServerConnection _serverConnection;
		private readonly IServiceProvider _serviceProvider;
		private string _notes;
		private string _searchText;

		public LorbeBexConnectEditFlyoutViewModel(MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
		{
			_serverConnection = serverConnection;
			_serviceProvider = serviceProvider;
			// Both collections are created once here. OpenFlyout clears and refills them rather
			// than replacing them, so bindings keep pointing at the same instances.
			_companies = new ObservableCollection<CompanySummary>();
			_viewers = new ObservableCollection<LorbeBexViewerComboboxItemViewModel>();
		}

		private ObservableCollection<CompanySummary> _companies;
		public ObservableCollection<CompanySummary> Companies
		{
			get => _companies;
			set => SetProperty(ref _companies, value);
		}

		private ObservableCollection<LorbeBexViewerComboboxItemViewModel> _viewers;
		public ObservableCollection<LorbeBexViewerComboboxItemViewModel> Viewers
		{
			get => _viewers;
			set 
			{
				_viewers = value;
				RaisePropertyChanged(nameof(Viewers));
			}
		}

		private ICollectionView _filteredViewers;
		public ICollectionView FilteredViewers
		{
			get => _filteredViewers;
			set => SetProperty(ref _filteredViewers, value);
		}

		private CompanySummary _selectedCompany;
		public CompanySummary SelectedCompany
		{
			get => _selectedCompany;
			set
			{
				_selectedCompany = value;
				RaisePropertyChanged(nameof(SelectedCompany));
			}
		}

		public string Notes
		{
			get => _notes;
			set => SetProperty(ref _notes, value);
		}

		public string SearchText
		{
			get => _searchText;
			// No change notification is raised. Instead, the filter is re-run at once.
			// FilteredViewers is null until OpenFlyout has run, so OpenFlyout must come first.
			set
			{
				_searchText = value;
				FilteredViewers.Refresh();
			}
		}

		public LorbeBexConnectRowViewModel CurrentRow { get; set; }

		/// <summary>
		/// A new command object is created on each read of this property.
		/// </summary>
		public DelegateCommand SaveCommand => new DelegateCommand(SaveLorbeBexInfo);

		public void OpenFlyout(LorbeBexConnectRowViewModel row)
		{
			CurrentRow = row;
			Notes = row.Notes;
			
			Companies.Clear();
			Companies.AddRange(row.Companies);
			SelectedCompany = row.LorbeBexOwner;

			// This call must come after Companies is refilled, because it builds its viewer items
			// from Companies.
			CreateViewerViewModel(row.Viewers);
			// GetDefaultView returns the shared default view for the Viewers collection, so the
			// filter is set on that shared view.
			FilteredViewers = CollectionViewSource.GetDefaultView(Viewers);
			FilteredViewers.Filter = FilterViewers;
		}

		private bool FilterViewers(object obj)
		{
			if (!(obj is LorbeBexViewerComboboxItemViewModel viewer)) return false;
			// The match is a case-insensitive substring test, and a null or empty search shows
			// every item. For example, the search "ac" keeps "Acme".
			return string.IsNullOrEmpty(SearchText) ||
				viewer.Name.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		private async Task SaveLorbeBexInfo()
		{
			// SelectedCompany must be non-null here. Nothing in the row changes unless this
			// request returns a result without errors.
			var result = await AdminEditAddLorbeBexRequest.AdminEditAddLorbeBex(_serverConnection, CurrentRow.LorbeBexName, SelectedCompany.CompanyID, Notes);
			if (result == null || result.Errors) return;

			var selectedViewers = Viewers.Where(v => v.IsSelected).Select(v => v.Company).ToList();
			// Except compares items with CompanySummary's equality and drops duplicates. For
			// example, current viewers {A, B} with selection {B, C} give add {C} and remove {A}.
			var viewersToAdd = selectedViewers.Except(CurrentRow.Viewers).ToList();
			var viewersToRemove = CurrentRow.Viewers.Except(selectedViewers).ToList();

			// Requests run one at a time. Their results are not read, and the row below is updated
			// whatever they return.
			foreach (var viewer in viewersToAdd)
			{
				await AdminAddLorbeBexViewerRequest.AdminAddLorbeBexViewer(_serverConnection, CurrentRow.LorbeBexName, viewer.CompanyID);
			}

			foreach (var viewer in viewersToRemove)
			{
				await AdminRemoveLorbeBexViewerRequest.AdminRemoveLorbeBexViewer(_serverConnection, CurrentRow.LorbeBexName, viewer.CompanyID);
			}

			CurrentRow.LorbeBexOwner = SelectedCompany;
			CurrentRow.Notes = Notes;
			CurrentRow.Viewers.Clear();
			CurrentRow.Viewers.AddRange(selectedViewers);
			// ViewersText is the comma-separated display string, for example "Acme, Brix".
			CurrentRow.ViewersText = string.Join(", ", selectedViewers.Select(v => v.CompanyName));
		}

		public override Type WPFViewType() => typeof(LorbeBexConnectEditFlyoutViewModel);

		private void CreateViewerViewModel(List<CompanySummary> viewers)
		{
			var viewerViewModels = new List<LorbeBexViewerComboboxItemViewModel>();
			
			foreach (var company in Companies)
			{
				var vvm = _serviceProvider.GetRequiredService<LorbeBexViewerComboboxItemViewModel>();
				vvm.Company = company;
				vvm.IsSelected = viewers.Any(v => v.CompanyID == company.CompanyID);
				viewerViewModels.Add(vvm);
			}

			Viewers.Clear();
			Viewers.AddRange(viewerViewModels);
		}
	}
}
