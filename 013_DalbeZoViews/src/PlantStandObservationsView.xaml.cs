/*
 * Shows the plant stand observations for one field, starting with the first one found, and passes
 * the current selection to two child controls: a by-date list and a view-only display. When the
 * list raises onPlantStandObservationSelected, the selection changes and the display follows.
 * Edit, delete and add-new commands act on the selection, and edit and add-new open an editor
 * whose view model comes from the service provider. SetField must run before any command, because
 * it assigns App, _field and _cropPlanting. Dispose detaches the list handler and disposes both
 * child controls.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for PlantStandObservationsView.xaml
    /// </summary>
    public partial class PlantStandObservationsView : UserControl
    {
        public PlantStandObservationsView()
        {
            // Builds the control tree declared in the XAML; the view model is supplied separately
            // by the hosting code through WPFViewType.
            InitializeComponent();
        }
    }

    #region ViewModel

    [SRDITransient]
    public class PlantStandObservationsViewModel : ViewModelBase
    {
        private IServiceProvider dwi;
        private CropPlanting _cropPlanting;
        private Field _field;
        private PlantStandObservation _selectedPlantStandObservation;
        /// <summary>
        /// Set to true only inside SetNewPlantStandObservation, so that any selection event the
        /// list raises while it is being re-pointed cannot re-enter the selection handling.
        /// </summary>
        private bool _inhibitPlantStandObservationSelectedEvent = false;
        private Views.PlantStands.PlantStands_SelectByDate_List _selectByDateList;
        private Views.PlantStands.PlantStandObservationViewOnly _viewOnlyControl;

        /// <summary>
        /// Both child controls are created here rather than in SetField, so the SelectByDateList
        /// and ViewOnlyControl bindings already have objects before a field is set; the provider is
        /// kept to resolve a fresh editor view model on each command.
        /// </summary>
        public PlantStandObservationsViewModel(IServiceProvider serviceProvider)
        {
            dwi = serviceProvider;
            _selectByDateList = new Views.PlantStands.PlantStands_SelectByDate_List();
            _viewOnlyControl = new Views.PlantStands.PlantStandObservationViewOnly();
        }

        public override Type WPFViewType()
        {
            return typeof(PlantStandObservationsView);
        }

        public PlantStandObservation SelectedPlantStandObservation
        {
            get => _selectedPlantStandObservation;
            set 
            {
                // Button-state notifications are raised only when SetProperty reports that the
                // value actually changed; the child controls are not updated here, so callers push
                // the new value to them themselves.
                if (SetProperty(ref _selectedPlantStandObservation, value))
                {
                    UpdateButtonStates();
                }
            }
        }

        public Views.PlantStands.PlantStands_SelectByDate_List SelectByDateList
        {
            get => _selectByDateList;
            set => SetProperty(ref _selectByDateList, value);
        }

        public Views.PlantStands.PlantStandObservationViewOnly ViewOnlyControl
        {
            get => _viewOnlyControl;
            set => SetProperty(ref _viewOnlyControl, value);
        }

        // Properties for command enabled states
        public bool CanEdit => SelectedPlantStandObservation != null;
        public bool CanDelete => SelectedPlantStandObservation != null;
        public bool CanCopyAsNew => SelectedPlantStandObservation != null;
        /// <summary>
        /// False both before SetField has run (_field is null) and when the field has not yet been
        /// stored in the database.
        /// </summary>
        public bool CanAddNew => _field?.ExistsInDatabase ?? false;

        /// <summary>
        /// App is assigned first because the next lines read App.NavigationState; the crop planting
        /// comes from the navigation state's CropPlantingID, while the header and the observation
        /// list come from the field argument.
        /// </summary>
        public void SetField(CropRecordsApp app, Farm_Desktop farm, Field field)
        {
            App = app;
            _field = field;
            var CropPlantingID = App.NavigationState.CropPlantingID;
            _cropPlanting = new CropPlanting(App.NavigationState.dbinfo, CropPlantingID);
            this.HeaderText = "Plant Stands - " + field.FieldName;
            LoadPlantStandObservations();
        }

        private void LoadPlantStandObservations()
        {
            // Get the plant stand observations for this field
            var plantStandObservations = FieldManager.PlantStandObservations(_field);
            
            // With no observations the selection is null, which makes CanEdit, CanDelete and
            // CanCopyAsNew false.
            if (plantStandObservations.Count > 0)
            {
                SelectedPlantStandObservation = plantStandObservations[0];
            }
            else
            {
                SelectedPlantStandObservation = null;
            }

            // Set up the select by date list
            _selectByDateList.SetCropPlanting(App, _cropPlanting, SelectedPlantStandObservation);
            // Removing the handler before adding it keeps exactly one subscription when SetField
            // is called more than once, so a single list selection is not handled twice.
            _selectByDateList.onPlantStandObservationSelected -= OnPlantStandObservationSelected;
            _selectByDateList.onPlantStandObservationSelected += OnPlantStandObservationSelected;

            // Set up the view only control
            _viewOnlyControl.SetPlantStandObservation(App, SelectedPlantStandObservation);

            UpdateButtonStates();
        }

        private void OnPlantStandObservationSelected(PlantStandObservation plantStandObservation)
        {
            // Ignores events raised while SetNewPlantStandObservation is resetting the list, so
            // the value that method chose is not overwritten.
            if (_inhibitPlantStandObservationSelectedEvent)
                return;
            else
            {
                SelectedPlantStandObservation = plantStandObservation;
                // The setter does not touch the display, so the view-only control is refreshed
                // here with the newly chosen observation.
                _viewOnlyControl.SetPlantStandObservation(App, SelectedPlantStandObservation);
                UpdateButtonStates();
            }
        }

        private void UpdateButtonStates()
        {
            OnPropertyChanged(nameof(CanEdit));
            OnPropertyChanged(nameof(CanDelete));
            OnPropertyChanged(nameof(CanCopyAsNew));
            OnPropertyChanged(nameof(CanAddNew));
        }

        public ICommand EditCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The command can still run with no selection, so it returns early instead of
                    // opening an empty editor.
                    if (SelectedPlantStandObservation == null) return;

                    Views.PlantStands.PlantStandObservationEditor_ViewModel plantStandObservationEditorViewModel =
                        dwi.GetRequiredService<Views.PlantStands.PlantStandObservationEditor_ViewModel>();
                    plantStandObservationEditorViewModel.SetPlantStandObservation(App, SelectedPlantStandObservation);
                    // The editor window is 40 smaller than the main form in each dimension; with a
                    // 1200 by 800 main form it opens at 1160 by 760.
                    App.DisplayWPFWindow(null, "Edit Plant Stand Observation",
                        System.Windows.ResizeMode.CanResizeWithGrip,
                        new Views.PlantStands.PlantStandObservationEditor(),
                        plantStandObservationEditorViewModel,
                        App.MainForm.Width - 40, App.MainForm.Height - 40);

                    // WPF dialog handles the editing
                    await Task.CompletedTask;
                });
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (SelectedPlantStandObservation == null) return;

                    if (MessageBox.Show("Are you sure you want to delete this plant stand observation?",
                            "Confirm Delete!", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Runs only after the user answers Yes; afterwards the selection is
                        // cleared and both child controls are reloaded with null.
                        SelectedPlantStandObservation.Delete();
                        SetNewPlantStandObservation(null);
                    }
                    await Task.CompletedTask;
                });
            }
        }

        public ICommand AddNewCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The planting and field IDs come from _cropPlanting, not from _field.
                    // FieldOperationID is set to Guid.Empty, and the unit is derived from the
                    // planting and the current user's company.
                    PlantStandObservation newPlantStandObservation = new(App.NavigationState.dbinfo)
                    {
                        CropPlantingID = _cropPlanting.CropPlantingID,
                        FarmContactID = App.NavigationState.FarmContactID,
                        FieldID = _cropPlanting.FieldID,
                        FieldOperationID = Guid.Empty,
                        PlantStandUnit = IPlantStandObservation_Manager.GetPlantStandUnit(_cropPlanting, App.NavigationState.ClientDeviceUser.Contact.Company),
                    };
                    // Saved before the editor opens, so the editor receives a record that already
                    // exists in storage.
                    newPlantStandObservation.Save();

                    Views.PlantStands.PlantStandObservationEditor_ViewModel plantStandObservationEditorViewModel =
                        dwi.GetRequiredService<Views.PlantStands.PlantStandObservationEditor_ViewModel>();
                    plantStandObservationEditorViewModel.SetPlantStandObservation(App, newPlantStandObservation);
                    App.DisplayWPFWindow(null, true, "Edit Plant Stand Observation",
                        System.Windows.ResizeMode.CanResizeWithGrip,
                        new Views.PlantStands.PlantStandObservationEditor(),
                        plantStandObservationEditorViewModel,
                        App.MainForm.Width - 40, App.MainForm.Height - 40);

                    // After DisplayWPFWindow returns, the new observation becomes the selection
                    // and both child controls are pointed at it.
                    SetNewPlantStandObservation(newPlantStandObservation);
                    await Task.CompletedTask;
                });
            }
        }

        /// <summary>
        /// Pushes one observation, or null, to the selection and to both child controls. The flag
        /// is raised before the list is reset and lowered afterwards, so the list's own selection
        /// event cannot replace the chosen value.
        /// </summary>
        private void SetNewPlantStandObservation(PlantStandObservation plantStandObservation)
        {
            _inhibitPlantStandObservationSelectedEvent = true;
            SelectedPlantStandObservation = plantStandObservation;
            // Update select by date list
            _selectByDateList.SetCropPlanting(App, _cropPlanting, SelectedPlantStandObservation);
            _viewOnlyControl.SetPlantStandObservation(App, SelectedPlantStandObservation);
            _inhibitPlantStandObservationSelectedEvent = false;
        }

        public override void Dispose()
        {
            // The handler is detached before the list is disposed, so the list no longer holds a
            // reference back to this view model. The null checks and the nulling of both fields
            // let a second Dispose call pass without touching the controls again.
            if (_selectByDateList != null)
            {
                _selectByDateList.onPlantStandObservationSelected -= OnPlantStandObservationSelected;
                _selectByDateList.Dispose();
                _selectByDateList = null;
            }
            
            if (_viewOnlyControl != null)
            {
                _viewOnlyControl.Dispose();
                _viewOnlyControl = null;
            }
            
            // The base class is disposed last, after both child controls have been released.
            base.Dispose();
        }
    }

    #endregion
}
