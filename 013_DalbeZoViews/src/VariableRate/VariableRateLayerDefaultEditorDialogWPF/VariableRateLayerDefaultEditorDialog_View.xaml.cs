/*
 * Lists a contact's variable-rate layer defaults for editing, with a search box, a detail panel
 * for the selected item and an add action. SetData rebuilds LayerDefaultRows from the contact,
 * sorted by description, and FilterRows copies the matching row objects into
 * FilteredLayerDefaultRows, so both lists hold the same row instances. Selecting a row resolves a
 * detail view model from the service provider and passes it this view model as its parent. The
 * detail view model's deletion callback clears the selection and reloads the list. The view's
 * Enter-key handler pushes the typed text into the view model and then runs the filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Microsoft.Extensions.DependencyInjection;

using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultEditorDialogWPF
{
	/// <summary>
	/// Interaction logic for VariableRateLayerDefaultEditorDialog_View.xaml
	/// </summary>
	public partial class VariableRateLayerDefaultEditorDialog_View : UserControl
	{
		public VariableRateLayerDefaultEditorDialog_View()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Acts only on Enter, and only when the sender is a TextBox and the DataContext is this
		/// dialog's view model; other keys pass through unhandled.
		/// </summary>
		private void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				var textBox = sender as TextBox;
				var viewModel = this.DataContext as VariableRateLayerDefaultEditorDialog_ViewModel;

				if (textBox != null && viewModel != null)
				{
					// Build the binding
					var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
					// UpdateSource writes the box's current text into LayerDefaultSearchString
					// right away, so the search runs on what was typed; if Text is not bound, the
					// search uses the property's existing value.
					if (bindingExpression != null)
						bindingExpression.UpdateSource();

					// Trigger the search method
					viewModel.TriggerSearch();
					e.Handled = true; // Prevent further propagation of the key event
				}
			}
		}
	}

	[SRDITransient]
	public class VariableRateLayerDefaultEditorDialog_ViewModel : ViewModelBase
	{
		private readonly ClientDeviceUser _clientDeviceUser;
		private readonly IServiceProvider _serviceProvider;
		private readonly CRDataContext _dataContext;
		/// <summary>
		/// Captured once at construction; if it is null, SetData loads no rows and adding a new
		/// layer default cannot work.
		/// </summary>
		private readonly Contact _contact;
		public override Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultEditorDialog_View);
		}

		/// <summary>
		/// Starts empty so that FilterRows shows every row until a search term is entered.
		/// </summary>
		private string _layerDefaultSearchString = "";
		public string LayerDefaultSearchString
		{
			get => _layerDefaultSearchString;
			// Refilters on every assignment, even when the value is unchanged.
			set
			{
				_layerDefaultSearchString = value;
				RaisePropertyChanged(nameof(LayerDefaultSearchString));
				FilterRows();
			}
		}

		VariableRateLayerDefaultEditorDialog_Selected_ViewModel _variableRateLayerDefaultSelectedViewModel;
		public VariableRateLayerDefaultEditorDialog_Selected_ViewModel VariableRateLayerDefaultSelectedViewModel
		{
			get
			{
				return _variableRateLayerDefaultSelectedViewModel;
			}
			set
			{
				// Skips the notification when the same instance, or null again, is assigned.
				if (object.Equals(value, _variableRateLayerDefaultSelectedViewModel))
					return;

				_variableRateLayerDefaultSelectedViewModel = value;
				RaisePropertyChanged(nameof(VariableRateLayerDefaultSelectedViewModel));
			}
		}
		public BindingList<VariableRateLayerDefaultEditorDialog_Row_ViewModel> LayerDefaultRows { get; set; } = new BindingList<VariableRateLayerDefaultEditorDialog_Row_ViewModel>();
		public ObservableCollection<VariableRateLayerDefaultEditorDialog_Row_ViewModel> FilteredLayerDefaultRows { get; set; } = new ObservableCollection<VariableRateLayerDefaultEditorDialog_Row_ViewModel>();

		public VariableRateLayerDefaultEditorDialog_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider, CRDataContext dataContext)
		{
			_clientDeviceUser = clientDeviceUser;
			_serviceProvider = serviceProvider;
			_dataContext = dataContext;
			_contact = clientDeviceUser.Contact;
			App = app;
		}
		/// <summary>
		/// Clears the rows, then rebuilds one row view model per layer default in description
		/// order, and refilters so the filtered list matches the current search.
		/// </summary>
		public void SetData()
		{
			ViewModelBase_Manager.ClearBindingList(LayerDefaultRows);

			if (_contact == null)
				return;

			foreach (var item in _contact.VariableRateLayerDefaults().OrderBy(x => x.Description))
			{
				var viewModel = _serviceProvider.GetRequiredService<VariableRateLayerDefaultEditorDialog_Row_ViewModel>();
				viewModel.SetVariableRateLayerDefault(item);
				LayerDefaultRows.Add(viewModel);
			}

			FilterRows();
		}
		/// <summary>
		/// A new DelegateCommand is returned on every get.
		/// </summary>
		public ICommand SearchCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					FilterRows();
				});
			}
		}
		public void TriggerSearch()
		{
			FilterRows(); // Trigger filtering
		}

		// Method to filter rows based on the search string
		private void FilterRows()
		{
			// Clear the filtered collection
			FilteredLayerDefaultRows.Clear();

			// Check if the search string is empty
			if (string.IsNullOrWhiteSpace(LayerDefaultSearchString))
			{
				// If empty, show all rows
				foreach (var row in LayerDefaultRows)
				{
					FilteredLayerDefaultRows.Add(row);
				}
				return;
			}

			// Perform filtering
			var searchString = LayerDefaultSearchString.ToLowerInvariant(); // Case-insensitive
			// Case-insensitive substring match on Description; for example, the search "NIT"
			// becomes "nit" and matches "Nitrogen base" but not "Potash".
			foreach (var row in LayerDefaultRows)
			{
				// Filter by description
				if (row.Description.ToLowerInvariant().Contains(searchString))
				{
					FilteredLayerDefaultRows.Add(row);
				}
			}
		}
		private RelayCommand<ViewModelBaseWPF> _selectLayerDefaultCommand;
		public RelayCommand<ViewModelBaseWPF> SelectLayerDefaultCommand
		{
			get
			{
				// Created on the first get and then cached.
				return _selectLayerDefaultCommand ?? (_selectLayerDefaultCommand = new RelayCommand<ViewModelBaseWPF>(SelectLayerDefaultAction));
			}
		}
		/// <summary>
		/// Clears the selection first, so a null argument, a non-row argument or a row without a
		/// layer default leaves nothing selected.
		/// </summary>
		private async Task SelectLayerDefaultAction(ViewModelBaseWPF selectLayerDefaultViewModel)
		{

			VariableRateLayerDefaultSelectedViewModel = null;

			if (selectLayerDefaultViewModel == null)
				return;

			var row = selectLayerDefaultViewModel as VariableRateLayerDefaultEditorDialog_Row_ViewModel;
			if (row == null)
				return;

			var variableRateLayerDefault = row.VariableRateLayerDefault;
			if (variableRateLayerDefault == null)
				return;

			var detailVM = _serviceProvider.GetRequiredService<VariableRateLayerDefaultEditorDialog_Selected_ViewModel>();
			detailVM.SetVariableRateLayerDefault(variableRateLayerDefault, this);

			// register callback
			detailVM.OnLayerDefaultDeleted = () =>
			{
				// A full reload removes the deleted item from both collections.
				VariableRateLayerDefaultSelectedViewModel = null;
				SetData();
			};

			// Assigned last, after the deletion callback is wired.
			VariableRateLayerDefaultSelectedViewModel = detailVM;
		}

		/// <summary>
		/// Removes the row from LayerDefaultRows only; FilteredLayerDefaultRows changes on the next
		/// FilterRows.
		/// </summary>
		public void OnLayerDefaultDeleted(Guid variableRateLayerDefaultID)
		{
			// Find the row that was deleted
			var deletedRow = LayerDefaultRows.FirstOrDefault(x => x.VariableRateLayerDefault.VariableRateLayerDefaultID == variableRateLayerDefaultID);
			if (deletedRow == null)
				return;

			// Remove it from the list
			LayerDefaultRows.Remove(deletedRow);
		}
		/// <summary>
		/// Replaces the row's data in place, matched by ID; an unknown ID is ignored.
		/// </summary>
		public void OnLayerDefaultUpdated(VariableRateLayerDefault updatedVariableRateLayerDefault)
		{
			// Find the row that was updated
			var updatedRow = LayerDefaultRows.FirstOrDefault(x => x.VariableRateLayerDefault.VariableRateLayerDefaultID == updatedVariableRateLayerDefault.VariableRateLayerDefaultID);
			if (updatedRow == null)
				return;

			// Update the row's layer default
			updatedRow.SetVariableRateLayerDefault(updatedVariableRateLayerDefault);
		}
		public ICommand AddNewLayerDefaultCommand
		{
			get
			{
				// Saves a layer default with a placeholder description, reloads the list, then
				// selects the new row by its ID.
				return new DelegateCommand(async () =>
				{
					var newVariableRateLayerDefault = new VariableRateLayerDefault(_dataContext.UserDBInfo)
					{
						ContactID = _contact.ContactID,
						Description = "New Layer Default",
					};
					newVariableRateLayerDefault.Save();

					//reload data
					SetData();

					//find and select the new row
					await FindAndSelect(newVariableRateLayerDefault.VariableRateLayerDefaultID);
				});
			}
		}
		/// <summary>
		/// Searches the full list rather than the filtered one, so a new row is selected even when
		/// the current search hides it.
		/// </summary>
		private async Task FindAndSelect(Guid variableratelayerdefaultid)
		{

			var row = LayerDefaultRows.FirstOrDefault(x => x.VariableRateLayerDefault.VariableRateLayerDefaultID == variableratelayerdefaultid);
			if (row == null)
				return;

			await SelectLayerDefaultAction(row);
		}
		/// <summary>
		/// Adds nothing to the base disposal.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
