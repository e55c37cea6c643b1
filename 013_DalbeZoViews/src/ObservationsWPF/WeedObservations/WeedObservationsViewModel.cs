/*
 * Drives the field scouting screen for weed observations. It owns a by-date list control and a
 * read-only detail control, keeps the selected observation in step between them, and offers
 * commands to edit, delete, add and copy. SetField must run first. It sets App, the field and the
 * user, loads the crop planting from navigation state, and then LoadWeedObservations selects the
 * field's first observation and fills both controls. Picks made in the list come back through
 * OnWeedObservationSelected. When a command changes the selection itself, SetNewWeedObservation
 * sets an inhibit flag so that refilling the list does not echo back.
 */
using System;
using System.Windows;
using System.Windows.Input;

using CropRecordsClientDB;
using CropRecordsPCL.Models;

using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Observations.WeedObservationEditorWPF;

namespace DalbeZo.Views.ObservationsWPF.WeedObservations
{
    public class WeedObservationsViewModel : ViewModelBase
    {
        private CropPlanting _cropPlanting;
        private Field _field;
        private WeedObservation _selectedWeedObservation;
        private IClientDeviceUser _clientDeviceUser;
        private bool _inhibitWeedObservationSelectedEvent = false;

        private WeedObservation_SelectByDate_List _selectByDateList;
        private WeedObservationViewOnly _viewOnlyControl;

        public override Type WPFViewType()
        {
            return typeof(WeedObservationsView);
        }

        // Properties
        public WeedObservation SelectedWeedObservation
        {
            get => _selectedWeedObservation;
            set
            {
                // The button states are refreshed only when SetProperty reports that the selection
                // actually changed.
                if (SetProperty(ref _selectedWeedObservation, value))
                {
                    UpdateButtonStates();
                }
            }
        }

        public WeedObservation_SelectByDate_List SelectByDateList
        {
            get => _selectByDateList;
            set => SetProperty(ref _selectByDateList, value);
        }

        public WeedObservationViewOnly ViewOnlyControl
        {
            get => _viewOnlyControl;
            set => SetProperty(ref _viewOnlyControl, value);
        }

        // Computed properties for button enabled states
        public bool CanEdit => SelectedWeedObservation != null;
        public bool CanDelete => SelectedWeedObservation != null;
        public bool CanCopyAsNew => SelectedWeedObservation != null;
        /// <summary>
        /// False when no field is set yet or the field has not been saved to the database.
        /// </summary>
        public bool CanAddNew => _field?.ExistsInDatabase ?? false;

        public WeedObservationsViewModel()
        {
            // Both controls exist from construction, so the view can host them before SetField
            // loads any data.
            _selectByDateList = new WeedObservation_SelectByDate_List();
            _viewOnlyControl = new WeedObservationViewOnly();
        }

        public void SetField(CropRecordsApp app, Farm_Desktop farm, Field field)
        {
            App = app;
            _field = field;
            _clientDeviceUser = App.NavigationState.ClientDeviceUser;

            Guid cropPlantingId = App.NavigationState.CropPlantingID;
            // The planting comes from navigation state rather than from the field argument.
            _cropPlanting = new CropPlanting(App.NavigationState.dbinfo, cropPlantingId);

            HeaderText = "Scout Field - " + field.FieldName;

            LoadWeedObservations();
        }

        private void LoadWeedObservations()
        {
            var observations = FieldManager.WeedObservations(_field);
            // The first observation in FieldManager's order starts out selected. With no
            // observations, the selection is null and Edit, Delete and Copy are disabled.
            if (observations.Count > 0)
            {
                SelectedWeedObservation = observations[0];
            }
            else
            {
                SelectedWeedObservation = null;
            }

            // Load control with weed observation
            _selectByDateList.SetCropPlanting(App, _cropPlanting, SelectedWeedObservation);

            // Re-wire event (remove old subscription first)
            _selectByDateList.onWeedObservationSelected -= OnWeedObservationSelected;
            // Removing before adding keeps exactly one subscription even when SetField is called
            // more than once. Removing a handler that was never added does nothing.
            _selectByDateList.onWeedObservationSelected += OnWeedObservationSelected;

            _viewOnlyControl.SetWeedObservation(App, SelectedWeedObservation, _clientDeviceUser);

            UpdateButtonStates();
        }

        private void OnWeedObservationSelected(WeedObservation weedObservation)
        {
            // Ignored while SetNewWeedObservation is refilling the list, so the selection it just
            // set is not overwritten.
            if (!_inhibitWeedObservationSelectedEvent)
            {
                SelectedWeedObservation = weedObservation;
                _viewOnlyControl.SetWeedObservation(App, SelectedWeedObservation, _clientDeviceUser);
                UpdateButtonStates();
            }
        }

        private void UpdateButtonStates()
        {
            // All four CanX properties are re-raised together, so every button binding
            // re-evaluates.
            OnPropertyChanged(nameof(CanEdit));
            OnPropertyChanged(nameof(CanDelete));
            OnPropertyChanged(nameof(CanCopyAsNew));
            OnPropertyChanged(nameof(CanAddNew));
        }

        // Commands
        public ICommand EditCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            if (SelectedWeedObservation == null) return;

            var vm = new WeedObservationEditor2_ViewModel();
            vm.LoadWeedObservation(App, SelectedWeedObservation);

            // The editor window is 40 pixels smaller than the main form in each direction. For
            // example, 1280×800 gives 1240×760.
            App.DisplayWPFWindow(
                tabbedView: null,
                title: "Edit Weed Observation",
                resizeMode: ResizeMode.CanResizeWithGrip,
                content: new WeedObservationEditor2(),
                viewModel: vm,
                width: App.MainForm.Width - 40,
                height: App.MainForm.Height - 40
            );

            await System.Threading.Tasks.Task.CompletedTask;
        });

        public ICommand DeleteCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            if (SelectedWeedObservation == null) return;

            var result = MessageBox.Show(
                "Are you sure you want to delete this weed observation?",
                "Confirm Delete!",
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                // Deleting then clearing the selection refills the list, so the removed row
                // disappears and no stale observation stays selected.
                SelectedWeedObservation.Delete();
                SetNewWeedObservation(null);
            }

            await System.Threading.Tasks.Task.CompletedTask;
        });

        public ICommand AddNewCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            // Get the most recent field map
            Guid mostRecentFieldMap = FieldManager.GetMostRecentWeedObservationMap(_cropPlanting.Field);

            // Create new weed observation
            var newObs = new WeedObservation(App.NavigationState.dbinfo);
            newObs.CropPlantingID = _cropPlanting.CropPlantingID;
            newObs.FarmContactID = App.NavigationState.FarmContactID;
            newObs.FieldID = _cropPlanting.FieldID;
            newObs.FieldOperationID = Guid.Empty;
            newObs.FieldMapFileReferenceID = mostRecentFieldMap;
            // Saved before the editor opens, so the editor works on an existing record and the
            // list refill includes it.
            newObs.Save();

            // Edit the new observation
            var vm = new WeedObservationEditor2_ViewModel();
            vm.LoadWeedObservation(App, newObs);

            App.DisplayWPFWindow(
                tabbedView: null,
                title: "Edit Weed Observation",
                resizeMode: ResizeMode.CanResizeWithGrip,
                content: new WeedObservationEditor2(),
                viewModel: vm,
                width: App.MainForm.Width - 40,
                height: App.MainForm.Height - 40
            );

            // Runs after DisplayWPFWindow returns. It selects the new observation in both
            // controls.
            SetNewWeedObservation(newObs);

            await System.Threading.Tasks.Task.CompletedTask;
        });

        public ICommand CopyAsNewCommand => new CropRecordsWPF.DelegateCommand(async () =>
        {
            if (SelectedWeedObservation == null) return;

            // The copy is created under the current planting and the current navigation contact.
            var newObs = WeedObservation_Manager.CopyAsNew(
                SelectedWeedObservation,
                _cropPlanting.CropPlantingID,
                App.NavigationState.FarmContactID,
                Guid.Empty);

            // Edit the new observation
            var vm = new WeedObservationEditor2_ViewModel();
            vm.LoadWeedObservation(App, newObs);

            App.DisplayWPFWindow(
                tabbedView: null,
                title: "Edit Weed Observation",
                resizeMode: ResizeMode.CanResizeWithGrip,
                content: new WeedObservationEditor2(),
                viewModel: vm,
                width: App.MainForm.Width - 40,
                height: App.MainForm.Height - 40
            );

            SetNewWeedObservation(newObs);

            await System.Threading.Tasks.Task.CompletedTask;
        });

        /// <summary>
        /// The order matters. The flag is set first so the list's selection-changed events are
        /// ignored. The selection and both controls are updated, and the flag is cleared last. The
        /// SelectedWeedObservation setter also refreshes the button states.
        /// </summary>
        private void SetNewWeedObservation(WeedObservation weedObservation)
        {
            _inhibitWeedObservationSelectedEvent = true;
            SelectedWeedObservation = weedObservation;
            _selectByDateList.SetCropPlanting(App, _cropPlanting, SelectedWeedObservation);
            _viewOnlyControl.SetWeedObservation(App, SelectedWeedObservation, _clientDeviceUser);
            _inhibitWeedObservationSelectedEvent = false;
        }

        public override void Dispose()
        {
            if (_selectByDateList != null)
            {
                // The handler is unsubscribed before the list is disposed, so no selection event
                // reaches a disposed view model.
                _selectByDateList.onWeedObservationSelected -= OnWeedObservationSelected;
                _selectByDateList.Dispose();
                _selectByDateList = null;
            }

            if (_viewOnlyControl != null)
            {
                _viewOnlyControl.Dispose();
                _viewOnlyControl = null;
            }

            base.Dispose();
        }
    }
}
