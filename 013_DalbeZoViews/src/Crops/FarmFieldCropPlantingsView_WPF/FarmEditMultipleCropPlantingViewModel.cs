/*
 * Drives a screen that adds the same crop variety to several fields of a farm for one crop year.
 * SetFarmAndCropYear builds one selectable row per field that has no planting in that year, a list
 * of crop rows for the farm's country, and a new CropPlantingVariety that holds the single chosen
 * variety. Crop rows call back into the parent to show that crop's varieties, and variety rows
 * call back to fill in the chosen variety; typing a name instead clears the variety ID. Saving
 * creates a planting and a variety record for each selected field, then raises onBackEvent, which
 * Cancel also raises.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.Crops.FarmFieldCropPlantingsView_WPF
{
    public class FarmEditMultipleCropPlantingsViewModel : ViewModelBase
    {
        public CropRecordsClientDB.CropPlanting cropPlanting;
        public Farm_Desktop farm;
        public CropPlantingVariety cropPlantingVariety;
        /// <summary>
        /// Crop year kept as text. SetFarmAndCropYear sets it from cropYear.ToString(), and
        /// SaveVariety turns it back into a number with int.Parse.
        /// </summary>
        public string year = "";
        public BindingList<FarmEditMultipleCropPlantingViewModel> FieldViewModels { get; set; }
        public string LabelRead { get; set; }

        private string cropVarietyNameOriginal = "";
        private Guid cropVarietyIDOriginal = Guid.Empty;
        private double cropVarietyAcresOriginal = 0.0;
        private ICommand pickCommandCrop;
        private ICommand pickCommandVariety;
        bool cropListVisible = false;
        bool cropVarietiesListVisible = false;

        public FarmEditMultipleCropPlantingsViewModel() : base()
        {
            FieldViewModels = new BindingList<FarmEditMultipleCropPlantingViewModel>();
            CropTypes = new BindingList<FarmEditMultipleCropPlantingViewModel>();
            CropVarieties = new BindingList<FarmEditMultipleCropPlantingViewModel>();
        }

        /// <summary>
        /// Call this before any command is used, because farm, year and cropPlantingVariety are
        /// first assigned here.
        /// </summary>
        public void SetFarmAndCropYear(CropRecordsApp app, Farm_Desktop farm, int cropYear)
        {
            this.farm = farm;
            year = cropYear.ToString();

            var fields = farm.Fields();
            LabelRead = "Crop Planting Year: " + year + "\nSelect fields to add Crops";

            var existingCropPlantings = Farm_Manager.GetCropPlantingsForCropYear(farm, cropYear);
            var list = new List<CropRecordsClientDB.CropPlanting>();

            foreach (CropRecordsClientDB.Field field in fields)    
            {
                // Fields that already have a planting in this year are skipped. The inner check
                // stops a field that farm.Fields() lists twice from producing two rows.
                if (!existingCropPlantings.Any(f => f.FieldID == field.FieldID))
                {
                    if (!list.Any(f => f.FieldID == field.FieldID))
                    {
                        // These plantings only feed the row view models and are not saved here.
                        // SaveVariety builds new ones from the selected rows, and acres start at
                        // the field's nominal size.
                        var item = new CropRecordsClientDB.CropPlanting(field.DBInfo);
                        item.FieldID = field.FieldID;
                        item.FarmID = farm.FarmID;
                        item.Acres = field.AcresNominal;
                        item.CropYear = cropYear;
                        item.StartDate = new DateOnly(cropYear, 01, 01);
                        item.EndDate = new DateOnly(cropYear, 12, 31);
                        list.Add(item);
                    }
                }
            }



            // Sort uses CropPlanting's own default comparison, so the row order follows that
            // type's ordering rather than the order of farm.Fields().
            list.Sort();

            foreach (CropPlanting cropPlanting in list)
            {


                var row = new FarmEditMultipleCropPlantingViewModel(this);
                row.SetMultipleCropPlanting(cropPlanting);
                FieldViewModels.Add(row);
            }


            // A new variety record, not saved here, acts as the one selection shared by all
            // fields. Its name, ID and description are copied into each saved variety.
            cropPlantingVariety = new CropPlantingVariety(farm.DBInfo);
            cropVarietyNameOriginal = cropPlantingVariety.CropVarietyName;
            cropVarietyIDOriginal = cropPlantingVariety.CropVarietyID;
            cropVarietyAcresOriginal = cropPlantingVariety.CropPlanting.Acres;
            this.OnPropertyChanged("CropVarietyName");
            this.cropPlanting = cropPlantingVariety.CropPlanting;
            // Setting Crop also fills CropVarieties with that crop's varieties, or leaves the list
            // empty when the crop is null.
            this.Crop = cropPlantingVariety.CropVariety.Crop;


            // Load up the Crops...

            var countryOfInterest = farm.Country;
            // An empty farm country falls back to Canada when choosing which crops to list.
            if (countryOfInterest == "")
            {
                countryOfInterest = "Canada";
            }

            var crops = Common.Crops(cropPlanting.DBInfo, countryOfInterest);
            foreach (var crop in crops)
            {
                FarmEditMultipleCropPlantingViewModel row = new FarmEditMultipleCropPlantingViewModel(this);
                // The crop row keeps its Crop so that its ButtonPressed command can hand it back
                // to SetNewCropPressed.
                row.setCropOnly(crop);
                CropTypes.Add(row);
            }
        }

        public BindingList<FarmEditMultipleCropPlantingViewModel> CropTypes { get; set; }
        public BindingList<FarmEditMultipleCropPlantingViewModel> CropVarieties { get; set; }

        public ICommand PickCommandCrop
        {
            get { return pickCommandCrop ?? (pickCommandCrop = new DelegateCommand(PickCrop)); }
        }
        public void PickCrop()
        {
            CropListVisible = !CropListVisible;
        }

        public ICommand PickCommandVariety
        {
            get { return pickCommandVariety ?? (pickCommandVariety = new DelegateCommand(PickVariety)); }
        }
        public void PickVariety()
        {
            CropListVisible = false;
            // When the variety list is about to open, the varieties of the chosen variety's crop
            // are reloaded. With no variety ID, for example after a typed name, Crop becomes null
            // and the list opens empty.
            if (!CropVarietiesListVisible)
            {
                if (cropPlantingVariety.CropVarietyID != Guid.Empty)
                {
                    this.Crop = cropPlantingVariety.CropVariety.Crop;
                }
                else
                {
                    this.Crop = null;

                }
            }

            CropVarietiesListVisible = !CropVarietiesListVisible;
        }

        public string CropVarietyName
        {
            get { return cropPlantingVariety.CropVarietyName; }
            // This setter handles typed text, which no longer matches a known variety. The ID is
            // therefore reset to Guid.Empty, both pick lists close, and saving stores the name
            // alone.
            set
            {
                cropPlantingVariety.CropVarietyName = value;
                cropPlantingVariety.CropVarietyID = Guid.Empty;
                CropListVisible = false;
                CropVarietiesListVisible = false;
                OnPropertyChanged("CropVarietyName");
            }
        }

        /// <summary>
        /// Sets the name without touching the ID or the list visibility. It raises the change for
        /// CropVarietyName so controls bound to that property refresh.
        /// </summary>
        public string CropVarietyName2
        {
            get { return cropPlantingVariety.CropVarietyName; }
            set
            {
                cropPlantingVariety.CropVarietyName = value;
                OnPropertyChanged("CropVarietyName");
            }
        }

        public bool CropListVisible
        {
            get => cropListVisible;
            set
            {
                cropListVisible = value;
                OnPropertyChanged("CropListVisible");
            }
        }

        public bool CropVarietiesListVisible
        {
            get => cropVarietiesListVisible;
            set
            {
                cropVarietiesListVisible = value;
                OnPropertyChanged("CropVarietiesListVisible");
            }
        }





        CropRecordsClientDB.Crop crop;
        /// <summary>
        /// Replacing the crop always clears CropVarieties first, so varieties from an earlier crop
        /// never remain. No change notification is raised for Crop itself.
        /// </summary>
        public CropRecordsClientDB.Crop Crop
        {
            get => crop;
            set
            {
                crop = value;
                CropVarieties.Clear();
                if (crop != null)
                {
                    var varieties = Crop_Manager.CropVarieties(crop);

                    foreach (CropVariety variety in varieties)
                    {
                        var vm = new FarmEditMultipleCropPlantingViewModel(this);
                        vm.SetMultipleCropVariety(variety);
                        CropVarieties.Add(vm);
                    }
                }
            }
        }

        /// <summary>
        /// A crop row's ButtonPressed calls this. It loads that crop's varieties and swaps the crop
        /// list for the variety list.
        /// </summary>
        public void SetNewCropPressed(CropRecordsClientDB.Crop crop)
        {
            this.Crop = crop;
            CropListVisible = false;
            CropVarietiesListVisible = true;
        }

        /// <summary>
        /// A variety row's ButtonPressed calls this. It sets the name through CropVarietyName2 and
        /// then stores the variety's ID, so the saved records link to a known variety instead of
        /// free text.
        /// </summary>
        public void SetCropVariety(CropVariety cropVariety)
        {
            this.CropVarietyName2 = cropVariety.Description;
            cropPlantingVariety.CropVarietyID = cropVariety.CropVarietyID;
            CropVarietiesListVisible = false;
        }
        ICommand buttonSaveCommand;

        public ICommand ButtonSaveCommand
        {
            get { return buttonSaveCommand ?? (buttonSaveCommand = new DelegateCommand(SaveVariety)); }
        }
        /// <summary>
        /// Rows that aren't selected are skipped. If none are selected, nothing is saved but the
        /// back event still fires.
        /// </summary>
        private void SaveVariety()
        {
            foreach (var row in FieldViewModels)
            {
                if (row.IsSelected)
                {
                    var cropPlanting = new CropPlanting(farm.DBInfo);
                    cropPlanting.FarmID = farm.FarmID;
                    cropPlanting.FieldID = row.FieldID;
                    cropPlanting.CropYear = int.Parse(year);

                    cropPlanting.Acres = row.Acres;
                    cropPlanting.StartDate = new DateOnly(int.Parse(year), 01, 01);
                    cropPlanting.EndDate = new DateOnly(int.Parse(year), 12, 31);

                    var field = cropPlanting.Field;
                    // The acres count as linked to the field when they equal its nominal size. A
                    // 40-acre field saved with 40 acres is linked; with 35 it is not.
                    cropPlanting.AcresLinkedToField = field.AcresNominal == cropPlanting.Acres;
                    cropPlanting.Save();

                    // The variety record is created after the planting is saved and points to it
                    // through CropPlantingID. Each selected field gets the same variety name, ID
                    // and description.
                    var variety = new CropPlantingVariety(farm.DBInfo);
                    variety.CropVarietyDescription = cropPlantingVariety.CropVarietyDescription;
                    variety.CropVarietyID = cropPlantingVariety.CropVarietyID;
                    variety.CropVarietyName = cropPlantingVariety.CropVarietyName;
                    variety.CropPlantingID = cropPlanting.CropPlantingID;
                    variety.Save();
                }
            }
            RaiseBackEvent();
        }

        ICommand buttonCancelCommand;

        public ICommand ButtonCancelCommand
        {
            get { return buttonCancelCommand ?? (buttonCancelCommand = new DelegateCommand(CancelVariety)); }
        }
        private void CancelVariety()
        {
            RaiseBackEvent();
        }

        public event ViewModelBackEvent onBackEvent;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void RaiseBackEvent()
        {
            if (onBackEvent != null)
                onBackEvent();
        }
    }

    /// <summary>
    /// One row type serves three lists. It is a field row after SetMultipleCropPlanting, a crop row
    /// after setCropOnly, or a variety row after SetMultipleCropVariety, and the members for the
    /// other roles stay unset.
    /// </summary>
    public class FarmEditMultipleCropPlantingViewModel : ViewModelBase
    {

        private string _fieldName;
        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public string Description { get; set; }
        public double Acres { get; set; }
        public string Crop { get; set; }
        public Guid FieldID { get; set; }
        public string VarietyTypeName { get; set; }

        FarmEditMultipleCropPlantingsViewModel parentViewModel;

        public FarmEditMultipleCropPlantingViewModel(FarmEditMultipleCropPlantingsViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
        }

        public void SetMultipleCropPlanting(CropRecordsClientDB.CropPlanting cropplanting)
        {
            FieldName = cropplanting.Field.FieldName;
            Acres = cropplanting.Acres;
            FieldID = cropplanting.FieldID;
        }

        public void SetMultipleCropVariety(CropVariety cropVariety)
        {
            _cropVariety = cropVariety;
            // A variety with an empty description is shown as "(no variety)".
            VarietyTypeName = cropVariety.Description == "" ? "(no variety)" : cropVariety.Description;
        }
        CropVariety _cropVariety;

        Crop _crop;
        public void setCropOnly(Crop crop)
        {
            _crop = crop;
            this.Crop = crop.CropName;
        }

        /// <summary>
        /// Each get builds a new command. It passes _crop, which is null unless setCropOnly was
        /// called on this row.
        /// </summary>
        public ICommand ButtonPressed
        {
            get { return new DelegateCommand(() => { parentViewModel.SetNewCropPressed(_crop); }); }
        }

        /// <summary>
        /// Passes _cropVariety, which only SetMultipleCropVariety assigns, to the parent's
        /// SetCropVariety.
        /// </summary>
        public ICommand ButtonPressed2
        {
            get { return new DelegateCommand(() => { parentViewModel.SetCropVariety(_cropVariety); }); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Raises IsSelected only when the value actually changes. SaveVariety reads this
                // flag to decide which fields get a planting.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }
    }

}
