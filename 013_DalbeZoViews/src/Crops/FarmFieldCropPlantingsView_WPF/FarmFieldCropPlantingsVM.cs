/*
 * Presents the plantings of one field for one crop year. FarmFieldCropPlantingsViewModel builds
 * one child row per planting and compares the field's nominal acres with the planted acres to
 * produce the display strings. It relays edit and back requests through events. Each
 * FarmFieldCropPlantingViewModel keeps its parent: Edit raises the parent's form event, Delete
 * removes the row and deletes its planting, and changing Acres saves the planting and asks the
 * parent to UpdateAcres. setCropPlanting must run before AddCommand or UpdateAcres, because both
 * read the cropPlanting field it stores.
 */
using System;
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DalbeZo.Views.Crops.FarmFieldCropPlantingsView_WPF
{
    public class FarmFieldCropPlantingsViewModel : ViewModelBase
    {
        public delegate void ViewFarmFieldCropPlantingFormEvent(CropPlanting cropPlanting);
        public event ViewFarmFieldCropPlantingFormEvent onViewFarmFieldCropPlantingFormEvent;

        private CropPlanting cropPlanting;

        private int cropYear;
        public int CropYear
        {
            get { return cropYear; }
            // A value of zero is replaced by the year after the current year.
            set
            {
                cropYear = value;
                if (cropYear == 0)
                {
                    if (DateTime.Now.Year == DateTime.Now.Year)
                    {
                        cropYear = DateTime.Now.Year + 1;
                    }
                }
                OnPropertyChanged(nameof(CropYear));
            }
        }

        private string assignedAcres;
        public string AssignedAcres
        {
            get { return assignedAcres; }
            set
            {
                assignedAcres = value;
                OnPropertyChanged(nameof(AssignedAcres));
            }
        }

        private string buttonName;
        public string ButtonName
        {
            get { return buttonName; }
            set 
            { 
                buttonName = value;
                OnPropertyChanged(nameof(ButtonName));
            }
        }

        private string acreName;
        public string AcreName
        {
            get { return acreName; }
            set
            {
                acreName = value;
                OnPropertyChanged(nameof(AcreName));
            }
        }

        private string cropsName;
        public string CropsName
        {
            get { return cropsName; }
            set
            {
                cropsName = value;
                OnPropertyChanged(nameof(CropsName));
            }
        }

        private string acres;
        public string Acres
        {
            get { return acres; }
            set
            {
                acres = value;
                OnPropertyChanged(nameof(Acres));
            }
        }

        public string FieldName {  get; set; }

        public BindingList<FarmFieldCropPlantingViewModel> FarmFieldCropPlantingViewModels { get; set; }

        private string assignedAvAcres;
        /// <summary>
        /// An empty string is stored as "0", so AssignedAvAcres always holds text that double.Parse
        /// can read, apart from the added spaces.
        /// </summary>
        public string AssignedAvAcres
        {
            get { return assignedAvAcres; }
            set
            {
                assignedAvAcres = value;
                if (assignedAvAcres == "")
                {
                    assignedAvAcres = 0.ToString();
                }
                OnPropertyChanged(nameof(AssignedAvAcres));
            }
        }

        public FarmFieldCropPlantingsViewModel()
        {
            CropYear = 0;
            AssignedAvAcres = "";
            AssignedAcres = "";
            FieldName = "";
            FarmFieldCropPlantingViewModels = new BindingList<FarmFieldCropPlantingViewModel>();
        }
        
        /// <summary>
        /// Replaces the child rows with one row per planting in this field for this year. Available
        /// acres start at the field's nominal acres and drop by each planting's acres, with a floor
        /// of zero. For example, a 100-acre field with plantings of 30 and 50 acres gives 20
        /// available, 80 assigned, and the text "80 of 100 ( 20 Available )".
        /// </summary>
        public void setCropPlanting(CropPlanting cropPlanting)
        {
            FarmFieldCropPlantingViewModels.Clear();
            this.cropPlanting = cropPlanting;
            CropYear = cropPlanting.CropYear;
            FieldName = cropPlanting.Field.FieldName;
            double totalFieldAcres = cropPlanting.Field.AcresNominal;
            List<CropPlanting> CropPlantings = FieldManager.CropPlantingsForYear(cropPlanting.Field, CropYear);
            double assignedAcres = cropPlanting.Field.AcresNominal;
            foreach (CropPlanting planting in CropPlantings)
            {
                FarmFieldCropPlantingViewModel CropPlantingModel = new FarmFieldCropPlantingViewModel(this);
                CropPlantingModel.SetCropPlanting(planting, planting.Field.AcresNominal);
                FarmFieldCropPlantingViewModels.Add(CropPlantingModel);
                assignedAcres -= (planting.Acres);
                if (assignedAcres < 0)
                {
                    assignedAcres = 0;
                }
            }
            AssignedAvAcres =" " + assignedAcres.ToString() + " ";
            // At this point assignedAcres holds the available figure, so subtracting it from the
            // total leaves the assigned figure.
            totalFieldAcres -= assignedAcres;
            AssignedAcres = totalFieldAcres.ToString() + " of " + cropPlanting.Field.AcresNominal.ToString() + " (" + AssignedAvAcres + "Available )";

            // The Acre and Crops column labels are only set when at least one planting exists.
            if (CropPlantings.Count == 0)
            {
                ButtonName = "Add Crop";
            }
            else
            {
                AcreName = "Acre";
                CropsName = "Crops";
                ButtonName = "Add Crop/Split Fields";

            }

        }

        internal void RemoveChildViewModel(FarmFieldCropPlantingViewModel childViewModel)
        {
            FarmFieldCropPlantingViewModels.Remove(childViewModel);
        }

        public void RaiseViewFarmFieldCropPlantingForm(CropPlanting cropPlanting)
        {
            if (onViewFarmFieldCropPlantingFormEvent != null)
            {
                onViewFarmFieldCropPlantingFormEvent(cropPlanting);
            }
        }

        /// <summary>
        /// Lists the varieties of a single planting. These rows get only their Crop text, so their
        /// _cropPlanting and acres stay unset.
        /// </summary>
        public void SetCropPlantingOnly(CropPlanting cropPlanting)
        {
            FarmFieldCropPlantingViewModels.Clear();
            AssignedAcres = cropPlanting.Acres.ToString();
            Acres = cropPlanting.Acres.ToString();
            List<CropPlantingVariety>  plantingVariety = CropPlantingManager.Varieties(cropPlanting);
            foreach (CropPlantingVariety plantVariety in plantingVariety)
            {
                
                FarmFieldCropPlantingViewModel CropPlantingVarietyModel = new FarmFieldCropPlantingViewModel(this);
                CropPlantingVarietyModel.SetCropPlantingVariety(plantVariety);
                FarmFieldCropPlantingViewModels.Add (CropPlantingVarietyModel);
            }
        }

        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return this.addCommand ?? (this.addCommand = new DelegateCommand(AddCommandAction));
            }
        }

        /// <summary>
        /// Creates and saves a new planting for this field and year whose acres equal the current
        /// available figure. For example, 20 available produces a 20-acre planting, and UpdateAcres
        /// then shows 0 available. double.Parse accepts the spaces padded around AssignedAvAcres.
        /// </summary>
        private void AddCommandAction()
        {
            AcreName = "Acre";
            CropsName = "Crops";
            double assignedAcres = this.cropPlanting.Field.AcresNominal;
            FarmFieldCropPlantingViewModel CropPlantingModel = new FarmFieldCropPlantingViewModel(this);
            CropPlanting cropPlanting = new CropPlanting(this.cropPlanting.DBInfo)
            {
                FarmID = this.cropPlanting.FarmID,
                FieldID= this.cropPlanting.FieldID,
                CropYear = this.CropYear,
                Acres = double.Parse(this.AssignedAvAcres),
                StartDate = new DateOnly(this.CropYear, 01, 01),
                EndDate = new DateOnly(this.CropYear, 12, 31)

            };
            cropPlanting.Save();
            
            CropPlantingModel.SetCropPlanting(cropPlanting, assignedAcres);
            AddChildViewModel(CropPlantingModel);
            UpdateAcres();
        }

        /// <summary>
        /// Recalculates the totals from the child rows' Acres. Unlike setCropPlanting, there is no
        /// floor at zero, so 60 plus 50 acres on a 100-acre field shows -10 available.
        /// </summary>
        public void UpdateAcres()
        {
            double totalFieldAcres = cropPlanting.Field.AcresNominal;
            double assignedAcres = 0;
            double acreResult;
            foreach (FarmFieldCropPlantingViewModel CropModel in FarmFieldCropPlantingViewModels)
            {
                assignedAcres += CropModel.Acres;
            }
            
            acreResult = (totalFieldAcres - assignedAcres);
            
            AssignedAvAcres = " " + acreResult.ToString() + " ";
            AssignedAcres = assignedAcres.ToString() + " of " + cropPlanting.Field.AcresNominal.ToString() + " (" + AssignedAvAcres + "Available )";
            
        }

        internal void AddChildViewModel(FarmFieldCropPlantingViewModel childViewModel)
        {
            
            FarmFieldCropPlantingViewModels.Add(childViewModel);
        }

        private ICommand backCommand;
        public ICommand BackCommand
        {
            get
            {
                return this.backCommand ?? (this.backCommand = new DelegateCommand(BackButtonCommand));
            }
        }

        private void BackButtonCommand()
        {
            RaiseBackEvent();
        }

        public event ViewModelBackEvent onBackEvent;

        public void RaiseBackEvent()
        {
            if (onBackEvent != null)
            {
                onBackEvent();
            }
        }
    }

    /// <summary>
    /// One row in the plantings list. It shows a planting's crop text and acres and writes acre
    /// changes straight back to the planting.
    /// </summary>
    public class FarmFieldCropPlantingViewModel : ViewModelBase
    {
        private double _acres;
        private Brush textColor;
        public string FieldName { get; set; }
        public double AvailableAcres {  get; set; }
        public string Description { get; set; }
        private string _crop;
        private CropPlanting _cropPlanting;
        private readonly FarmFieldCropPlantingsViewModel _parentViewModel;
        private Field _field;
        public Brush TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
                OnPropertyChanged(nameof(TextColor));
            }
        }

        public string Crop
        {
            get
            {
                return _crop;
            }
            set
            {
                _crop = value;
                OnPropertyChanged(nameof(Crop));
            }
        }


        public FarmFieldCropPlantingViewModel(FarmFieldCropPlantingsViewModel parentViewModel)
        {
            _parentViewModel = parentViewModel;


        }

        /// <summary>
        /// Acres2 is used because it sets the acres without saving, and _cropPlanting is not yet
        /// assigned at that point. An empty crop string shows a grey "&lt;no crop selected&gt;"
        /// placeholder.
        /// </summary>
        public void SetCropPlanting(CropPlanting cropplanting, double availableAcres)
        {
            AvailableAcres = availableAcres;
            Description = cropplanting.PlantingDescription;
            Acres2 = cropplanting.Acres;
            
            if (cropplanting.CropsAndVarietiesPlantedString() == "")
            {
                TextColor = Brushes.LightGray;
                Crop = "<no crop selected>";
            }
            else
            {
                TextColor = Brushes.Black;
                Crop = cropplanting.CropsAndVarietiesPlantedString();
            }
            
            _cropPlanting = cropplanting;
            _field = _cropPlanting.Field;
        }

        
        public ICommand EditCommand => new DelegateCommand(() =>
        {
            _parentViewModel.RaiseViewFarmFieldCropPlantingForm(_cropPlanting);
        });

        public void SetCropPlantingVariety(CropPlantingVariety cropplantingvariety)
        {
            Crop = cropplantingvariety.CropAndVarietyPlantedString;
        }

        /// <summary>
        /// The row is removed from the parent list before the database check. Only a planting that
        /// exists in the database is deleted, after which the column labels are cleared if no rows
        /// remain and the totals are recalculated.
        /// </summary>
        public ICommand DeleteCommand => new DelegateCommand(() =>
        {
            MessageBox.Show("Are you sure Deleting the Crops");
            _parentViewModel.RemoveChildViewModel(this);
            if (_cropPlanting.ExistsInDatabase)
            {
                _cropPlanting.Delete();
                if (_parentViewModel.FarmFieldCropPlantingViewModels.Count == 0)
                {

                    _parentViewModel.AcreName = "";
                    _parentViewModel.CropsName = "";
                }
                _parentViewModel.UpdateAcres();
            }
            

        });

        public double Acres
        {
            get
            {
                return _acres;
            }
            // Only a changed value is written. The planting is marked as linked to the field when
            // it equals the field's nominal acres (100 on a 100-acre field gives true), then
            // saved, and the parent totals are refreshed. This requires _cropPlanting and _field
            // to be set.
            set
            {
                _acres = value;
                if (_cropPlanting.Acres != _acres)
                {
                    _cropPlanting.Acres = _acres;
                    _cropPlanting.AcresLinkedToField = (_acres == _field.AcresNominal);
                    _cropPlanting.Save();
                    _parentViewModel.UpdateAcres();
                }
                OnPropertyChanged(nameof(Acres));
            }
        }

        /// <summary>
        /// Load-time setter that changes the displayed acres without saving or updating the parent.
        /// It raises the Acres notification so bindings on Acres refresh.
        /// </summary>
        public double Acres2
        {
            get
            {
                return _acres;
            }
            set
            {
                _acres = value;
                OnPropertyChanged(nameof(Acres));
                
            }
        }
    }

}
