/*
 * Saves a prepared layer data object either as a new layer default under a typed name or over an
 * existing one chosen from the contact's list. SetData must be called before the commands are
 * used; it stores the data and fills LayerDefaultRows, sorted by description. Each save path sets
 * the data on a record, saves it and closes the dialog. Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.VariableRate.VariableRateLayerDefaultSaveTemplateDialogWPF
{
	[SRDITransient]
	public class VariableRateLayerDefaultSaveTemplate_ViewModel : ViewModelBase
	{
		private readonly ClientDeviceUser _clientDeviceUser;
		private readonly System.IServiceProvider _serviceProvider;
		private readonly global::CropRecordsClientDB.CRDataContext _dataContext;
		private readonly global::CropRecordsClientDB.Contact _contact;
		/// <summary>
		/// Set by SetData; both save paths write this object onto a record, so it must be set
		/// first.
		/// </summary>
		private IVariableRateLayerDefault_Data _newVariableRateLayerDefaultData;
		private string _newLayerDefaultName = "";
		private RelayCommand<ViewModelBaseWPF>? _saveAsExistingCommand;

		public override System.Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultSaveTemplate_View);
		}

		public string NewLayerDefaultName
		{
			get => _newLayerDefaultName;
			set
			{
				_newLayerDefaultName = value;
				RaisePropertyChanged(nameof(NewLayerDefaultName));
			}
		}

		public BindingList<VariableRateLayerDefaultSaveTemplate_Row_ViewModel> LayerDefaultRows { get; set; } = new BindingList<VariableRateLayerDefaultSaveTemplate_Row_ViewModel>();

		public VariableRateLayerDefaultSaveTemplate_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, System.IServiceProvider serviceProvider, global::CropRecordsClientDB.CRDataContext dataContext)
		{
			this._clientDeviceUser = clientDeviceUser;
			this._serviceProvider = serviceProvider;
			this._dataContext = dataContext;
			this._contact = clientDeviceUser.Contact;
			this.App = app;
		}

		public void SetData(IVariableRateLayerDefault_Data newVariableRateLayerDefaultData)
		{
			this._newVariableRateLayerDefaultData = newVariableRateLayerDefaultData;

			// With null data or no contact, the row list is not refilled.
			if (this._newVariableRateLayerDefaultData == null)
				return;

			if (this._contact == null)
				return;

			ViewModelBase_Manager.ClearBindingList(this.LayerDefaultRows);
			foreach (VariableRateLayerDefault myTemplate in this._contact.VariableRateLayerDefaults().OrderBy(x => x.Description))
			{
				// GetRequiredService throws if the row view model type is not registered with the
				// service provider.
				VariableRateLayerDefaultSaveTemplate_Row_ViewModel rowViewModel = this._serviceProvider.GetRequiredService<VariableRateLayerDefaultSaveTemplate_Row_ViewModel>();
				rowViewModel.SetVariableRateLayerDefault(myTemplate);
				this.LayerDefaultRows.Add(rowViewModel);
			}
		}

		public System.Windows.Input.ICommand CreateNewCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					// An empty name is ignored without a message. The duplicate test is an exact,
					// case-sensitive match against the loaded row descriptions, so "Corn" and
					// "corn" can both exist.
					if (this._newLayerDefaultName == "")
						return;
					if (this.LayerDefaultRows.Any(x => x.Description == this._newLayerDefaultName))
					{
						System.Windows.Forms.MessageBox.Show("A layer default with this description already exists", "Save Error!", System.Windows.Forms.MessageBoxButtons.OK);
						return;
					}
					// The new record gets the contact's ID and the typed name, then the layer
					// data, and is saved before the dialog closes.
					global::CropRecordsClientDB.VariableRateLayerDefault newLayerDefault = new global::CropRecordsClientDB.VariableRateLayerDefault(this._dataContext.UserDBInfo)
					{
						ContactID = this._contact.ContactID,
						Description = this._newLayerDefaultName
					};
					global::CropRecordsClientDB.VariableRateLayerDefault_Manager.SetLayerDefaultData(newLayerDefault, this._newVariableRateLayerDefaultData);
					newLayerDefault.Save();
					this.CloseParentWindow();
				});
			}
		}

		/// <summary>
		/// Created on first access and cached in _saveAsExistingCommand.
		/// </summary>
		public RelayCommand<ViewModelBaseWPF> SaveAsExistingCommand => this._saveAsExistingCommand ?? (this._saveAsExistingCommand = new RelayCommand<ViewModelBaseWPF>(SaveAsExistingAction));

		private async Task SaveAsExistingAction(ViewModelBaseWPF saveAsExistingViewModel)
		{
			if (saveAsExistingViewModel == null)
				return;

			// The command parameter must be a save-template row with a record; anything else
			// returns without saving.
			VariableRateLayerDefaultSaveTemplate_Row_ViewModel rowViewModel = saveAsExistingViewModel as VariableRateLayerDefaultSaveTemplate_Row_ViewModel;
			if (rowViewModel == null)
				return;

			global::CropRecordsClientDB.VariableRateLayerDefault setToSaveAsExisting = rowViewModel.VariableRateLayerDefault;
			if (setToSaveAsExisting == null)
				return;

			// The record is reloaded first; then only its layer data is replaced before saving,
			// and its description is not changed here.
			setToSaveAsExisting.Reload();
			global::CropRecordsClientDB.VariableRateLayerDefault_Manager.SetLayerDefaultData(setToSaveAsExisting, this._newVariableRateLayerDefaultData);
			setToSaveAsExisting.Save();
			this.CloseParentWindow();
		}

		public System.Windows.Input.ICommand CancelCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					this.CloseParentWindow();
				});
			}
		}

		public override void Dispose()
		{
			// Clears the rows before the base disposal.
			ViewModelBase_Manager.ClearBindingList(this.LayerDefaultRows);
			base.Dispose();
		}
	}
}
