/*
 * Backs the batch edit page, where one set of crop choices is applied to many fields at once.
 * SetApp must run first: it stores the farm and fields, builds the shared variety cache and main
 * dropdown, and creates one row view model per field. The add and update commands each gather the
 * form values into a single CropPlantingBatchEditObj and hand it to every selected row.
 * SelectAllFields is recomputed from the rows' IsSelected flags. Crop planting destroy events
 * remove the matching planting from its field row.
 */
using DalbeZo.Views.CropsWPF.CropPlantingControl;
using DalbeZo.Views.CropsWPF.CropVarietyDropdown;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    [SRDITransient]
    public class FarmCropPlantingsBatchEditViewModel : ViewModelBase
    {
        private ObservableCollection<CropVarietyDropdownViewModel> _cropVarietyDropdownViewModels = new();

        private Farm_Desktop? _farm;

        private ObservableCollection<FieldCropPlantingsDataViewModel> _fieldCropPlantingsData = new();

        private List<Field>? _fields;

        private ObservableCollection<string> _rowSpacingUnits = FarmCropPlantingViewExtensions.GetRowSpacingUnits();

        private readonly ICropVarietyRepository _cropVarietyRepository;

        private ICommand? _addCropPlantingsCommand;

        private ICommand? _updateCropPlantingsCommand;

        private ICommand? _clearSelectionsCommand;

        private ICommand? _addCropVarietyDropdownCommand;

        private RelayCommand<CropVarietyDropdownViewModel>? _removeCropVarietyDropdownCommand;

        /// <summary>
        /// Main variety dropdown. It is null until SetApp runs, and ClearSelections,
        /// AddCropPlantings and UpdateCropPlantings all dereference it.
        /// </summary>
        private CropVarietyDropdownViewModel? _cropVarietyDropdown;

        private DateTime? _seedingDate;

        private DateTime? _harvestDate;

        private double? _rowSpacingValue;

        private string? _selectedRowSpacingUnit;

        /// <summary>
        /// The SelectAllFields getter never reads this; the value shown is always derived from the
        /// rows.
        /// </summary>
        private bool? _selectAllFields;

        private string? _pageTitle;

        /// <summary>
        /// Created in SetApp for the farm's country and shared by the main dropdown, every extra
        /// dropdown and every field row.
        /// </summary>
        private CropVarietyDropdownCache _cropVarietyDropdownCache;

        /// <summary>
        /// Tri-state: true when all rows are selected, false when none are, null when only some
        /// are.
        /// </summary>
        public bool? SelectAllFields
        {
            get
            {
                return GetSelectedState();
            }
            set
            {
                // True selects every row; false or null deselects every row. Each row's IsSelected
                // change then re-raises this property through the handler added in SetApp.
                UpdateSelected(value);
                SetProperty(ref _selectAllFields, value);
            }
        }

        public CropVarietyDropdownViewModel? CropVarietyDropdown
        {
            get
            {
                return _cropVarietyDropdown;
            }
            set
            {
                SetProperty(ref _cropVarietyDropdown, value);
            }
        }

        public ObservableCollection<CropVarietyDropdownViewModel> CropVarietyDropdownViewModels
        {
            get
            {
                return _cropVarietyDropdownViewModels;
            }
            set
            {
                SetProperty(ref _cropVarietyDropdownViewModels, value);
            }
        }

        public ObservableCollection<string> RowSpacingUnits
        {
            get
            {
                return _rowSpacingUnits;
            }
            set
            {
                SetProperty(ref _rowSpacingUnits, value);
            }
        }

        public double? RowSpacingValue
        {
            get
            {
                return _rowSpacingValue;
            }
            set
            {
                SetProperty(ref _rowSpacingValue, value);
            }
        }

        public DateTime? SeedingDate
        {
            get
            {
                return _seedingDate;
            }
            set
            {
                SetProperty(ref _seedingDate, value);
            }
        }

        public DateTime? HarvestDate
        {
            get
            {
                return _harvestDate;
            }
            set
            {
                SetProperty(ref _harvestDate, value);
            }
        }

        public string? PageTitle
        {
            get
            {
                return _pageTitle;
            }
            set
            {
                SetProperty(ref _pageTitle, value);
            }
        }

        public string? SelectedRowSpacingUnit
        {
            get
            {
                return _selectedRowSpacingUnit;
            }
            set
            {
                SetProperty(ref _selectedRowSpacingUnit, value);
            }
        }

        public ObservableCollection<FieldCropPlantingsDataViewModel> FieldCropPlantingsData
        {
            get
            {
                return _fieldCropPlantingsData;
            }
            set
            {
                SetProperty(ref _fieldCropPlantingsData, value);
            }
        }

        public ICommand ClearSelectionsCommand
        {
            get
            {
                // Each command is created on first access and reused afterwards.
                return _clearSelectionsCommand ??= new DelegateCommand(ClearSelections);
            }
        }

        public ICommand AddCropPlantingsCommand
        {
            get
            {
                return _addCropPlantingsCommand ??= new DelegateCommand(AddCropPlantings);
            }
        }

        public ICommand UpdateCropPlantingsCommand
        {
            get
            {
                return _updateCropPlantingsCommand ??= new DelegateCommand(UpdateCropPlantings);
            }
        }

        public ICommand AddCropVarietyDropdownCommand
        {
            get
            {
                return _addCropVarietyDropdownCommand ??= new DelegateCommand(AddCropVarietyDropdown);
            }
        }

        public RelayCommand<CropVarietyDropdownViewModel> RemoveCropVarietyDropdownCommand
        {
            get
            {
                // The command parameter is the extra dropdown to remove.
                return _removeCropVarietyDropdownCommand ??= new RelayCommand<CropVarietyDropdownViewModel>(RemoveCropVarietyDropdown);
            }
        }

        public FarmCropPlantingsBatchEditViewModel(ICropVarietyRepository cropVarietyRepository)
        {
            _cropVarietyRepository = cropVarietyRepository;
        }

        public void SetApp(Farm_Desktop farm, int cropYear, List<Field> fieldData)
        {
            HeaderText = "Crops - Batch Edit";
            // PageTitle and CropVarietyDropdown are assigned through their backing fields here, so
            // no change notification is raised for them.
            _pageTitle = $"Crops Batch Edit - {cropYear}";
            _farm = farm;
            _fields = fieldData;
            _cropVarietyDropdownCache = CropVarietyDropdownCache.Create(_cropVarietyRepository, _farm.Country);
            _cropVarietyDropdown = new CropVarietyDropdownViewModel(_cropVarietyDropdownCache);
            // Rows are appended without clearing, so a second SetApp call adds a second set of
            // rows. Each row receives the farm's area unit abbreviation.
            foreach (Field field in _fields)
            {
                FieldCropPlantingsDataViewModel fieldCropPlantingsDataViewModel = new FieldCropPlantingsDataViewModel(field, _farm, _cropVarietyDropdownCache, cropYear, CropRecordsPCL.Helper.AcresConverter.AcresUnitAbbreviation(_farm.AcresUnit));
                // Subscribe to PropertyChanged to update "SelectAllFields" property
                fieldCropPlantingsDataViewModel.PropertyChanged += delegate (object? _, PropertyChangedEventArgs args)
                {
                    // Only selection changes matter here, so the header checkbox can refresh its
                    // tri-state.
                    if (args.PropertyName == "IsSelected")
                    {
                        RaisePropertyChanged(nameof(SelectAllFields));
                    }
                };
                _fieldCropPlantingsData.Add(fieldCropPlantingsDataViewModel);
            }
        }

        private Task AddCropVarietyDropdown()
        {
            // New extra dropdowns read from the same cache as the main one.
            _cropVarietyDropdownViewModels.Add(new CropVarietyDropdownViewModel(_cropVarietyDropdownCache));
            return Task.CompletedTask;
        }

        private Task RemoveCropVarietyDropdown(CropVarietyDropdownViewModel cropVarietyDropdown)
        {
            // Removing a dropdown that is not in the collection leaves the collection unchanged.
            _cropVarietyDropdownViewModels.Remove(cropVarietyDropdown);
            return Task.CompletedTask;
        }

        private void ClearSelections()
        {
            // Resets the form inputs only; row selections are kept.
            _cropVarietyDropdown.Reset();
            _cropVarietyDropdownViewModels.Clear();
            SeedingDate = null;
            HarvestDate = null;
            RowSpacingValue = null;
            SelectedRowSpacingUnit = null;
        }

        private void AddCropPlantings()
        {
            // Check that there is at least one field selected
            List<FieldCropPlantingsDataViewModel> selectedFields = _fieldCropPlantingsData.Where(x => x.IsSelected).ToList();
            // With no field selected, nothing happens and no message is shown.
            if (selectedFields.Count == 0)
            {
                return;
            }

            // Check that a crop variety has been selected
            CropVarietyDropdownItem? cropVarietyDropdownSelection = _cropVarietyDropdown.Selected;
            // Adding needs a main variety, so the command silently does nothing without one.
            if (cropVarietyDropdownSelection == null)
            {
                return;
            }

            // Make crop variety dropdown selection list
            List<CropVarietyDropdownItem?> cropVarietyDropdownSelectionList = _cropVarietyDropdownViewModels.Select(x => x.Selected).ToList();
            // The same object instance is passed to every selected row.
            CropPlantingBatchEditObj? obj = new CropPlantingBatchEditObj(cropVarietyDropdownSelection, _rowSpacingValue, _selectedRowSpacingUnit, _seedingDate, _harvestDate, cropVarietyDropdownSelectionList);

            // Add data to the selected fields
            foreach (FieldCropPlantingsDataViewModel field in selectedFields)
            {
                field.Add(obj);
            }
        }

        private void UpdateCropPlantings()
        {
            // Check that there is at least one field selected
            List<FieldCropPlantingsDataViewModel> selectedFields = _fieldCropPlantingsData.Where(x => x.IsSelected).ToList();
            if (selectedFields.Count == 0)
            {
                return;
            }

            // Crop variety dropdown can be null if not changed, as it is not mandatory
            CropVarietyDropdownItem? cropVarietyDropdownSelection = _cropVarietyDropdown.Selected;

            // Add all the additional dropdown selections to a list
            List<CropVarietyDropdownItem?> cropVarietyDropdownSelectionList = _cropVarietyDropdownViewModels.Select(x => x.Selected).ToList();

            // Create the object to pass to the selected fields
            CropPlantingBatchEditObj? obj = new CropPlantingBatchEditObj(cropVarietyDropdownSelection, _rowSpacingValue, _selectedRowSpacingUnit, _seedingDate, _harvestDate, cropVarietyDropdownSelectionList);

            // Edit data to the selected fields
            foreach (FieldCropPlantingsDataViewModel field in selectedFields)
            {
                // Each row applies the shared edit values to its own plantings.
                field.Update(obj);
            }
        }

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // The SubscribedToEvents check prevents adding the handler twice. The weak event
                // manager keeps the notification source from holding this view model alive.
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "CropPlanting_Event", OnCropPlantingEvent);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlanting_Event", OnCropPlantingEvent);
            }
            base.UnsubscribeEvents();
        }

        private void OnCropPlantingEvent(object? source, CropPlanting_EventArgs args)
        {
            // Find the table to update
            FieldCropPlantingsDataViewModel? field = _fieldCropPlantingsData.FirstOrDefault(x => x.Field.FieldID == args.FieldID);
            if (field == null)
            {
                return;
            }

            // Check that the event is for this table manager
            if (args.FieldID != field.Field.FieldID)
            {
                return;
            }

            // Find the data object for the deleted crop planting
            CropPlantingDataViewModel? dataObj = field.CropPlantingsDataViewModels.FirstOrDefault(x => x.CropPlantingId == args.CropPlantingID);
            // Events for plantings that are not shown in the row are ignored.
            if (dataObj == null)
            {
                return;
            }

            // If delete remove data object
            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                field.CropPlantingsDataViewModels.Remove(dataObj);
            }
        }

        private void UpdateSelected(bool? value)
        {
            foreach (FieldCropPlantingsDataViewModel item in _fieldCropPlantingsData)
            {
                // A null value maps to false, so an indeterminate header deselects every row.
                item.IsSelected = value == true;
            }
        }

        private bool? GetSelectedState()
        {
            // With 5 rows: 0 selected gives false, 5 gives true, and 2 gives null. An empty row
            // list gives false.
            var count = _fieldCropPlantingsData.Count(i => i.IsSelected);
            if (count == 0)
            {
                return false;
            }
            else if (count == _fieldCropPlantingsData.Count)
            {
                return true;
            }
            return null;
        }

        /// <summary>
        /// Tells the view framework which WPF view renders this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FarmCropPlantingsBatchEditView);
        }
    }
}
