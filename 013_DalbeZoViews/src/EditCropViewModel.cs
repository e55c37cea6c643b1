/*
 * Backs a WPF page that edits one crop planting: its year, acres, description, whether the acres
 * follow the field, the crops on its four sides, and its list of varieties. SetApp takes the
 * planting ID from the navigation state and calls RefreshData. RefreshData loads the record and
 * assigns the properties while _inhibitChangeEvents is set, so loading does not write back. After
 * that, each user change to an editable property saves at once. Each save method reloads the
 * record by ID and saves only fields that differ. Adding or editing a variety goes through a
 * WinForms dialog, and the list is reloaded on OK.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;

namespace DalbeZo.Views
{
    /// <summary>
    /// ViewModel for the EditCrop page.
    /// Edits a single CropPlanting including variety and adjacent crop management.
    /// </summary>
    public class EditCropViewModel : ViewModelBase
    {
        private CropRecordsApp _app;
        private Guid _cropPlantingID;
        private CropPlanting _cropPlanting;
        /// <summary>
        /// True while the view model assigns its own properties. The setters then skip their save
        /// calls. It is set in RefreshData and around the acres refresh in SaveAcresLinkedToField.
        /// </summary>
        private bool _inhibitChangeEvents;

        // Properties
        private string _cropYear;
        private string _acres;
        private string _acresUnit;
        private string _description;
        private bool _acresLinkedToField;
        private bool _acresReadOnly;
        private string _acresLinkedText;
        private List<string> _adjacentCropTypes;
        private string _cropToNorth;
        private string _cropToEast;
        private string _cropToWest;
        private string _cropToSouth;
        private ObservableCollection<CropVarietyRowViewModel> _cropVarieties;
        private CropVarietyRowViewModel _selectedCropVariety;

        public override Type WPFViewType() => typeof(EditCropView);

        public string CropYear
        {
            get => _cropYear;
            set => SetProperty(ref _cropYear, value);
        }

        public string Acres
        {
            get => _acres;
            set
            {
                // A save happens only when SetProperty returns true and the change did not come
                // from the view model itself.
                if (SetProperty(ref _acres, value) && !_inhibitChangeEvents)
                {
                    SaveAcres();
                }
            }
        }

        public string AcresUnit
        {
            get => _acresUnit;
            set => SetProperty(ref _acresUnit, value);
        }

        public string Description
        {
            get => _description;
            set
            {
                if (SetProperty(ref _description, value) && !_inhibitChangeEvents)
                {
                    SaveDescription();
                }
            }
        }

        public bool AcresLinkedToField
        {
            get => _acresLinkedToField;
            set
            {
                if (SetProperty(ref _acresLinkedToField, value) && !_inhibitChangeEvents)
                {
                    // Linked acres come from the field, so the acres entry becomes read-only while
                    // linked. RefreshData sets AcresReadOnly separately, because this branch is
                    // skipped during loading.
                    AcresReadOnly = value;
                    SaveAcresLinkedToField();
                }
            }
        }

        public bool AcresReadOnly
        {
            get => _acresReadOnly;
            set => SetProperty(ref _acresReadOnly, value);
        }

        public string AcresLinkedText
        {
            get => _acresLinkedText;
            set => SetProperty(ref _acresLinkedText, value);
        }

        public List<string> AdjacentCropTypes
        {
            get => _adjacentCropTypes;
            set => SetProperty(ref _adjacentCropTypes, value);
        }

        public string CropToNorth
        {
            get => _cropToNorth;
            set
            {
                if (SetProperty(ref _cropToNorth, value) && !_inhibitChangeEvents)
                {
                    SaveAdjacentCrops();
                }
            }
        }

        public string CropToEast
        {
            get => _cropToEast;
            set
            {
                if (SetProperty(ref _cropToEast, value) && !_inhibitChangeEvents)
                {
                    SaveAdjacentCrops();
                }
            }
        }

        public string CropToWest
        {
            get => _cropToWest;
            set
            {
                if (SetProperty(ref _cropToWest, value) && !_inhibitChangeEvents)
                {
                    SaveAdjacentCrops();
                }
            }
        }

        public string CropToSouth
        {
            get => _cropToSouth;
            set
            {
                if (SetProperty(ref _cropToSouth, value) && !_inhibitChangeEvents)
                {
                    SaveAdjacentCrops();
                }
            }
        }

        public ObservableCollection<CropVarietyRowViewModel> CropVarieties
        {
            get => _cropVarieties;
            set => SetProperty(ref _cropVarieties, value);
        }

        public CropVarietyRowViewModel SelectedCropVariety
        {
            get => _selectedCropVariety;
            set
            {
                if (SetProperty(ref _selectedCropVariety, value))
                {
                    UpdateButtonStates();
                }
            }
        }

        /// <summary>
        /// Variety edits need both a selected row and a planting that already exists in the
        /// database; adding needs only the latter.
        /// </summary>
        public bool CanEditVariety => SelectedCropVariety != null && _cropPlanting?.ExistsInDatabase == true;
        public bool CanDeleteVariety => SelectedCropVariety != null && _cropPlanting?.ExistsInDatabase == true;
        public bool CanAddVariety => _cropPlanting?.ExistsInDatabase == true;

        public EditCropViewModel()
        {
            _cropVarieties = new ObservableCollection<CropVarietyRowViewModel>();
            _adjacentCropTypes = new List<string>();
        }

        /// <summary>
        /// Sets the application and loads data for the specified CropPlanting.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            _app = app;
            _cropPlantingID = app.NavigationState.CropPlantingID;

            // The header names the field only when a field is in the navigation state and that
            // field exists in the database.
            if (app.NavigationState.Field != null && app.NavigationState.Field.ExistsInDatabase)
            {
                HeaderText = "Edit Crops - " + app.NavigationState.Field.FieldName;
            }
            else
            {
                HeaderText = "Edit Crops";
            }

            RefreshData();
        }

        private void RefreshData()
        {
            // Set before any property is assigned, so that loading values into the setters does
            // not trigger SaveAcres, SaveDescription or SaveAdjacentCrops.
            _inhibitChangeEvents = true;
            _cropPlanting = new CropPlanting(_app.NavigationState.dbinfo, _cropPlantingID);

            if (_cropPlanting.ExistsInDatabase)
            {
                var field = _cropPlanting.Field;

                // If the field does not exist, AcresUnit and AcresLinkedText keep whatever values
                // they held before.
                if (field.ExistsInDatabase)
                {
                    string acresUnitStr = AcresConverter.AcresUnitHeading(field.AcresUnit);
                    AcresUnit = acresUnitStr;
                    AcresLinkedText = acresUnitStr + " linked to field acres";
                }

                CropYear = _cropPlanting.CropYear.ToString();
                Acres = _cropPlanting.Acres.ToString();
                Description = _cropPlanting.PlantingDescription;
                AcresLinkedToField = _cropPlanting.AcresLinkedToField;
                AcresReadOnly = _cropPlanting.AcresLinkedToField;
                CropToNorth = _cropPlanting.CropToNorth;
                CropToEast = _cropPlanting.CropToEast;
                CropToWest = _cropPlanting.CropToWest;
                CropToSouth = _cropPlanting.CropToSouth;
            }
            else
            {
                CropYear = "";
                Acres = "";
                AcresUnit = "";
                Description = "";
                AcresLinkedToField = false;
                // For a planting that does not exist, acres are shown read-only, so nothing can be
                // typed for a record that cannot be saved.
                AcresReadOnly = true;
                CropToNorth = "";
                CropToEast = "";
                CropToWest = "";
                CropToSouth = "";
            }

            LoadAdjacentCropTypes();
            LoadCropVarieties();
            UpdateButtonStates();
            // Cleared only after every property and list has been loaded, so later edits save
            // again.
            _inhibitChangeEvents = false;
        }

        private void LoadAdjacentCropTypes()
        {
            AdjacentCropTypes = Common.AdjacentCropTypeNames(_app.NavigationState.dbinfo);
        }

        private void LoadCropVarieties()
        {
            // Cleared before rebuilding so that a reload after the dialog closes does not
            // duplicate rows.
            CropVarieties.Clear();

            if (_cropPlanting != null)
            {
                var varieties = CropPlantingManager.Varieties(_cropPlanting);

                foreach (var variety in varieties)
                {
                    // The rate column joins number and unit with a space; for example, Rate 32
                    // with RateUnit "lb/ac" shows "32 lb/ac".
                    CropVarieties.Add(new CropVarietyRowViewModel
                    {
                        CropPlantingVariety = variety,
                        CropAndVariety = variety.CropAndVarietyPlantedString,
                        Rate = $"{variety.Rate} {variety.RateUnit}"
                    });
                }
            }
        }

        private void SaveAcres()
        {
            // Text that does not parse saves nothing; "12.5" is saved only if the stored acres
            // differ from 12.5.
            if (double.TryParse(Acres, out double acres))
            {
                // The record is reloaded by ID and compared against the stored values, not against
                // the copy loaded in RefreshData.
                var cp = new CropPlanting(_app.NavigationState.dbinfo, _cropPlantingID);

                if (cp.ExistsInDatabase && cp.Acres != acres)
                {
                    cp.Acres = acres;
                    cp.Save();
                }
            }
        }

        private void SaveDescription()
        {
            var cp = new CropPlanting(_app.NavigationState.dbinfo, _cropPlantingID);

            if (cp.ExistsInDatabase && cp.PlantingDescription != Description)
            {
                cp.PlantingDescription = Description;
                cp.Save();
            }
        }

        private void SaveAcresLinkedToField()
        {
            var cp = new CropPlanting(_app.NavigationState.dbinfo, _cropPlantingID);

            if (cp.ExistsInDatabase && cp.AcresLinkedToField != AcresLinkedToField)
            {
                cp.AcresLinkedToField = AcresLinkedToField;

                // Linking copies the field's nominal acres into the planting; unlinking leaves the
                // current acres as they are.
                if (AcresLinkedToField)
                {
                    cp.Acres = cp.Field.AcresNominal;
                }

                cp.Save();

                // The displayed acres are refreshed from the saved record under the inhibit flag,
                // so this assignment does not call SaveAcres again. The "0.##" format keeps at
                // most two decimals; for example, 80.456 shows as "80.46" and 80 shows as "80".
                _inhibitChangeEvents = true;
                Acres = cp.Acres.ToString("0.##");
                _inhibitChangeEvents = false;
            }
        }

        private void SaveAdjacentCrops()
        {
            var cp = new CropPlanting(_app.NavigationState.dbinfo, _cropPlantingID);
            // All four directions are compared whichever one changed, and any differences are
            // written with a single Save.
            bool changed = false;

            if (!cp.ExistsInDatabase)
            {
                return;
            }

            if (cp.CropToNorth != CropToNorth)
            {
                cp.CropToNorth = CropToNorth;
                changed = true;
            }

            if (cp.CropToSouth != CropToSouth)
            {
                cp.CropToSouth = CropToSouth;
                changed = true;
            }

            if (cp.CropToEast != CropToEast)
            {
                cp.CropToEast = CropToEast;
                changed = true;
            }

            if (cp.CropToWest != CropToWest)
            {
                cp.CropToWest = CropToWest;
                changed = true;
            }

            if (changed)
            {
                cp.Save();
            }
        }

        /// <summary>
        /// The Can properties have no setters, so change notifications are raised here whenever the
        /// selection or the loaded record changes.
        /// </summary>
        private void UpdateButtonStates()
        {
            OnPropertyChanged(nameof(CanEditVariety));
            OnPropertyChanged(nameof(CanDeleteVariety));
            OnPropertyChanged(nameof(CanAddVariety));
        }

        #region Commands

        public ICommand AddVarietyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var dlg = new CropPlanting_AddCropPlantingVariety_Dialog();
                    // Guid.Empty as the variety ID opens the dialog for a new variety on this
                    // planting.
                    dlg.SetCropPlantingVariety(_app, _cropPlantingID, Guid.Empty);
                    if (dlg.ShowDialog(_app.MainForm) == DialogResult.OK)
                    {
                        LoadCropVarieties();
                    }
                });
            }
        }

        public ICommand EditVarietyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (SelectedCropVariety == null)
                        return;

                    var dlg = new CropPlanting_AddCropPlantingVariety_Dialog();
                    // The dialog gets the selected row's stored variety ID, so it edits that
                    // existing record.
                    dlg.SetCropPlantingVariety(_app, _cropPlantingID, SelectedCropVariety.CropPlantingVariety.CropPlantingVarietyID);
                    if (dlg.ShowDialog(_app.MainForm) == DialogResult.OK)
                    {
                        LoadCropVarieties();
                    }
                });
            }
        }

        public ICommand DeleteVarietyCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (SelectedCropVariety == null)
                        return;

                    // The WPF MessageBox is named in full because System.Windows.Forms is also
                    // imported. Nothing is deleted unless Yes is chosen.
                    if (System.Windows.MessageBox.Show("Are you sure you want to delete this Crop Variety?", "Delete?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The record is deleted, then its row is removed from the collection
                        // directly, without reloading the list.
                        SelectedCropVariety.CropPlantingVariety.Delete();
                        CropVarieties.Remove(SelectedCropVariety);
                    }
                });
            }
        }

        #endregion
    }
}
