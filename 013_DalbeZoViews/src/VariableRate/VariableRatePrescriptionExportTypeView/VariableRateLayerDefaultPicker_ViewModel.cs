/*
 * Lists the current contact's layer defaults and records the one the user chooses. SetApp must be
 * called after construction; it stores the app and user, then builds one row per layer default in
 * the order the contact returns them. Choosing a row sets SelectedVariableRateLayerDefault and
 * closes the window, so the caller reads the selection after the window closes.
 */
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionExportTypeView
{
	public class VariableRateLayerDefaultPicker_ViewModel : ViewModelBase
	{
		private ClientDeviceUser clientDeviceUser;
		private Contact contact;

		public override System.Type WPFViewType()
		{
			return typeof(VariableRateLayerDefaultPickerView.VariableRateLayerDefaultPicker_View);
		}

		public VariableRateLayerDefault SelectedVariableRateLayerDefault { get; set; }

		public BindingList<VariableRateLayerDefaultPicker_Row_ViewModel> LayerDefaults { get; set; } = new BindingList<VariableRateLayerDefaultPicker_Row_ViewModel>();

		public VariableRateLayerDefaultPicker_ViewModel()
		{
		}

		public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
		{
			this.App = app;
			this.clientDeviceUser = clientDeviceUser;
			this.contact = clientDeviceUser.Contact;
			this.GetLayerDefaults();
		}

		private void GetLayerDefaults()
		{
			// Clearing first means a repeated SetApp call does not duplicate rows; with no
			// contact, the list stays empty.
			ViewModelBase_Manager.ClearBindingList(this.LayerDefaults);

			if (this.contact != null)
			{
				foreach (VariableRateLayerDefault variableRateLayerDefault in this.contact.VariableRateLayerDefaults())
				{
					VariableRateLayerDefaultPicker_Row_ViewModel rowViewModel = new VariableRateLayerDefaultPicker_Row_ViewModel();
					rowViewModel.SetVariableRateLayerDefault(this.App, variableRateLayerDefault);
					this.LayerDefaults.Add(rowViewModel);
				}
			}
		}

		public RelayCommand<VariableRateLayerDefaultPicker_Row_ViewModel> SelectLayerDefaultCommand
		{
			get
			{
				// Each get returns a new command. The row parameter is dereferenced directly, so
				// it must not be null.
				return new RelayCommand<VariableRateLayerDefaultPicker_Row_ViewModel>(async (VariableRateLayerDefaultPicker_Row_ViewModel row) =>
				{
					SelectedVariableRateLayerDefault = row.VariableRateLayerDefault;
					this.CloseParentWindow();
				});
			}
		}

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(this.LayerDefaults);
			base.Dispose();
		}
	}
}
