/*
 * Shows and adds the crop plantings of one field for one crop year. SetField must run first: it
 * stores the farm, field and year, builds a variety dropdown cache for the farm's country, and
 * creates one row view model per planting. That cache is shared by the dropdown and every row.
 * AddCropPlantingCommand creates a planting for the selected variety, sized to the field's
 * unassigned acres. Planting events for this field remove destroyed rows. After every change,
 * RefreshTotalAcres recomputes the assigned-acres text and the remaining acres that the next new
 * planting receives.
 */
using DalbeZo.Views.CropsWPF.CropPlantingControl;
using DalbeZo.Views.CropsWPF.CropVarietyDropdown;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.CropsWPF.FieldCropPlantings
{
    [SRDITransient]
    public class FieldCropPlantingsViewViewModel : ViewModelBase
    {
        #region Properties

        private Farm_Desktop _farm;
        private Field _field;
        private readonly ICropVarietyRepository _cropVarietyRepository;

        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand AddCropPlantingCommand => _addCropPlantingCommand ??= new DelegateCommand(async () => { await AddCropPlanting(); });

        private int _cropYear;
        /// <summary>
        /// Nominal field acres minus the sum of the row areas, floored at zero. RefreshTotalAcres
        /// sets it, and AddCropPlanting uses it as the new planting's acres.
        /// </summary>
        private double _remainingAcres;

        private string _assignedAcres = string.Empty;
        private string _fieldName = string.Empty;
        private string _pageTitle = string.Empty;
        private string _acresHeadingUnit = string.Empty;
        private ObservableCollection<CropPlantingDataViewModel> _fieldCropPlantingDataViewModels = [];

        private CropVarietyDropdownViewModel? _cropVarietyDropdown;
        /// <summary>
        /// Built in SetField and handed both to the dropdown and to each CropPlantingDataViewModel.
        /// </summary>
        private CropVarietyDropdownCache? _cropVarietyDropdownCache;
        private ICommand? _addCropPlantingCommand;

        public CropVarietyDropdownViewModel? CropVarietyDropdown
        {
            get => _cropVarietyDropdown;
            set => SetProperty(ref _cropVarietyDropdown, value);
        }

        public int CropYear
        {
            get => _cropYear;
            set => SetProperty(ref _cropYear, value);
        }

        public string AssignedAcres
        {
            get => _assignedAcres;
            set => SetProperty(ref _assignedAcres, value);
        }

        public string FieldName
        {
            get => _fieldName;
            set => SetProperty(ref _fieldName, value);
        }

        public string PageTitle
        {
            get => _pageTitle;
            set => SetProperty(ref _pageTitle, value);
        }

        public string AcresHeadingUnit
        {
            get => _acresHeadingUnit;
            set => SetProperty(ref _acresHeadingUnit, value);
        }

        public ObservableCollection<CropPlantingDataViewModel> FieldCropPlantingDataViewModels
        {
            get => _fieldCropPlantingDataViewModels;
            set => SetProperty(ref _fieldCropPlantingDataViewModels, value);
        }

        public override Type WPFViewType() => typeof(FieldCropPlantingsView);

        #endregion Properties

        public FieldCropPlantingsViewViewModel(ICropVarietyRepository cropVarietyRepository)
            : base()
        {
            _cropVarietyRepository = cropVarietyRepository;
        }

        /// <summary>
        /// Backing fields are written directly, so no change notice is raised for CropYear,
        /// FieldName, PageTitle, AcresHeadingUnit or CropVarietyDropdown. Rows are appended to the
        /// existing collection without clearing it.
        /// </summary>
        public void SetField(CropRecordsApp app, Farm_Desktop farm, Field field, int cropYear)
        {
            App = app;

            HeaderText = field.FieldName;
            _acresHeadingUnit = CropRecordsPCL.Helper.AcresConverter.AcresUnitAbbreviation(farm.AcresUnit);
            _cropYear = cropYear;
            _farm = farm;
            _field = field;
            _fieldName = field.FieldName;
            _pageTitle = "Crops - " + field.FieldName;

            _cropVarietyDropdownCache = CropVarietyDropdownCache.Create(_cropVarietyRepository, _farm.Country);
            _cropVarietyDropdown = new CropVarietyDropdownViewModel(_cropVarietyDropdownCache);

            // Only plantings for the given crop year become rows.
            foreach (CropPlanting cropPlanting in FieldManager.CropPlantingsForYear(field, cropYear))
            {
                _fieldCropPlantingDataViewModels.Add(new CropPlantingDataViewModel(cropPlanting, _cropVarietyDropdownCache, AcresHeadingUnit));
            }

            // This fills AssignedAcres and _remainingAcres before any add can happen, so the first
            // new planting gets the true free area.
            RefreshTotalAcres();
        }

        /// <summary>
        /// The SubscribedToEvents check keeps the handler from being registered twice. The weak
        /// event manager lets the notification source hold the handler without keeping this view
        /// model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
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

        /// <summary>
        /// Events for other fields, or for plantings with no row here, are ignored. A Destroy event
        /// removes the row. Any other event only recomputes the totals, because a row's Area may
        /// have changed. This handler never adds rows.
        /// </summary>
        private void OnCropPlantingEvent(object source, CropPlanting_EventArgs args)
        {
            if (args.FieldID != _field.FieldID) return;

            CropPlantingDataViewModel cropPlantingViewModel = _fieldCropPlantingDataViewModels.FirstOrDefault(x => x.CropPlantingId == args.CropPlantingID);
            if (cropPlantingViewModel is null) return;

            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                _fieldCropPlantingDataViewModels.Remove(cropPlantingViewModel);
            }

            RefreshTotalAcres();
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. Nothing happens without a dropdown
        /// selection. For example, a 100-acre field with rows of 60 and 30 gives the new planting
        /// 10 acres; if the rows already total 110, it gets 0.
        /// </summary>
        private Task AddCropPlanting()
        {
            // CropVarietyDropdown is only created in SetField, so this must not run before
            // SetField.
            if (!CropVarietyDropdown.HasSelectedValues())
            {
                return Task.CompletedTask;
            }

            var cropVarietyItem = CropVarietyDropdown.Selected;
            // The planting is created before the variety link, because the link needs the
            // planting's new CropPlantingID.
            CropPlanting planting = FieldManager.AddCropPlanting(_field, _farm.FarmID, CropYear, string.Empty, _remainingAcres);

            CropPlantingVariety plantingVariety = new CropPlantingVariety(_field.DBInfo)
            {
                CropPlantingID = planting.CropPlantingID,
                CropVarietyID = cropVarietyItem.CropVarietyId,
                CropVarietyName = cropVarietyItem.Description,
            };
            plantingVariety.Save();

            CropPlantingDataViewModel newViewModel = new(planting, _cropVarietyDropdownCache, AcresHeadingUnit);
            // This is the only place a new row is added, because the event handler only removes
            // rows.
            _fieldCropPlantingDataViewModels.Add(newViewModel);
            RefreshTotalAcres();
            // Resetting after the add means the next add needs a fresh variety selection.
            CropVarietyDropdown.Reset();

            return Task.CompletedTask;
        }

        /// <summary>
        /// Example: row areas of 20.16 and 25.1 give a total of 45.26. With a nominal 80 acres, the
        /// text is "45.3 / 80" followed by the field's AcresUnit.
        /// </summary>
        private void RefreshTotalAcres()
        {
            double totalArea = 0;
            foreach (CropPlantingDataViewModel viewModel in FieldCropPlantingDataViewModels)
            {
                totalArea += viewModel.Area;
            }

            string newAssignedAcres = $"{totalArea:0.#} / {_field.AcresNominal:0.#} {_field.AcresUnit}";

            // Assigning only when the text differs avoids needless change notices.
            if (_assignedAcres != newAssignedAcres)
            {
                AssignedAcres = newAssignedAcres;
            }

            _remainingAcres = _field.AcresNominal - totalArea;
            // On an over-assigned field the value is clamped to 0, so new plantings never get
            // negative acres.
            if (_remainingAcres < 0) _remainingAcres = 0;
        }
    }
}
