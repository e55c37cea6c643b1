/*
 * Edits which crop and variety one planting variety uses. SetCropPlanting builds a
 * FarmEditCropPlantingsVarietyEditViewModel, which records the original name, variety ID and
 * acres, lists the crops for the farm's country, and lists the varieties of the current crop.
 * Picking a crop row calls SetNewCropPressed, which reloads the varieties and switches to the
 * variety list. Picking a variety row calls SetCropVariety, which writes that variety's
 * description and ID onto the planting variety. Save writes to the database only when a value
 * differs from the recorded original, and both Save and Cancel leave through onBackEvent.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DalbeZo.Views.Crops.FarmFieldCropPlantingsView_WPF;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.Crops.FarmEditCropPlantingVarietyEditView_WPF
{
    /// <summary>
    /// Interaction logic for FarmEditCropPlantingVarietyEditUserControl.xaml
    /// </summary>
    public partial class FarmEditCropPlantingVarietyEditView : UserControl, IFarmFieldCropPlantingsFormControl
    {
        public FarmEditCropPlantingsVarietyEditViewModel ViewModel {  get; set; }

        CropPlantingVariety cropPlantingVariety;  
        public FarmEditCropPlantingVarietyEditView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call creates a new ViewModel and makes it the DataContext, so handlers attached to
        /// the previous ViewModel's onBackEvent do not carry over to the new one.
        /// </summary>
        public void SetCropPlanting(CropPlantingVariety cropPlantingVariety)
        {
            this.cropPlantingVariety = cropPlantingVariety;
            ViewModel = new FarmEditCropPlantingsVarietyEditViewModel();
            ViewModel.setCropPlantingVarietyEdit(cropPlantingVariety);
            DataContext = ViewModel;
        }
        
        /// <summary>
        /// Rebuilds the whole ViewModel from the stored planting variety, which reloads the crop
        /// and variety lists from the data layer.
        /// </summary>
        public void RefreshData()
        {
            SetCropPlanting(cropPlantingVariety);
        }
    }

    /// <summary>
    /// One selectable row in the variety list, wrapping a single CropVariety and reporting a press
    /// back to the parent that created it.
    /// </summary>
    public class FarmEditCropPlantingVarietyEditViewModel : ViewModelBase
    {
        private readonly CropVarietySettableViewModel _parentViewModel;
        private CropVariety _cropVariety;

        public FarmEditCropPlantingVarietyEditViewModel(CropVarietySettableViewModel parentViewModel)
        {
            _parentViewModel = parentViewModel;
        }

        public string VarietyTypeName { get; set; }

        public void setCropVariety(CropVariety cropVariety)
        {
            _cropVariety = cropVariety;
            // An empty description is shown as "(no variety)" rather than as a blank row.
            VarietyTypeName = cropVariety.Description == "" ? "(no variety)" : cropVariety.Description;
        }

        /// <summary>
        /// A new command object is built on every get, and pressing it hands this row's variety to
        /// the parent's SetCropVariety.
        /// </summary>
        public ICommand ButtonPressed2 => new DelegateCommand(() =>
        {
            _parentViewModel.SetCropVariety(_cropVariety);
        });
    }

    /// <summary>
    /// One selectable row in the crop list. Its command is created once and cached, and a press
    /// forwards the crop to the parent's SetNewCropPressed.
    /// </summary>
    public class FarmEditCropPlantingCropEditViewModel : ViewModelBase
    {
        private Crop crop;
        public CropPlantingVariety cropPlantingVariety;
        private FarmEditCropPlantingsVarietyEditViewModel parentViewModel;

        public FarmEditCropPlantingCropEditViewModel(FarmEditCropPlantingsVarietyEditViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
        }

        public string CropTypeName { get; set; }
        
        public void setCropOnly(Crop crop)
        {
            this.crop = crop;
            CropTypeName = crop.CropName;
        }

        

        private ICommand pressCommand;
        public ICommand ButtonPressed
        {
            get
            {
                return this.pressCommand ?? (this.pressCommand = new DelegateCommand(ChangedCrop));
            }
        }

        public void ChangedCrop()
        {
            parentViewModel.SetNewCropPressed(crop);
        }


    }

    /// <summary>
    /// Holds the edit state for one CropPlantingVariety, together with the two picker lists and
    /// their visibility flags. The crop list and the variety list open and close in response to the
    /// pick commands and to row presses.
    /// </summary>
    public class FarmEditCropPlantingsVarietyEditViewModel : ViewModelBase, CropVarietySettableViewModel
    {
        public BindingList<FarmEditCropPlantingCropEditViewModel> CropTypes { get; set; } = new BindingList<FarmEditCropPlantingCropEditViewModel>();
        public BindingList<FarmEditCropPlantingVarietyEditViewModel> CropVarieties { get; set; } = new BindingList<FarmEditCropPlantingVarietyEditViewModel>();

        private CropPlanting _cropPlanting;
        public CropPlantingVariety _cropPlantingVariety;
        private bool _cropListVisible;
        private bool _cropVarietiesListVisible;
        private Crop _crop;

        /// <summary>
        /// These originals are captured in setCropPlantingVarietyEdit and compared in
        /// ButtonSaveCommand to decide whether anything needs saving.
        /// </summary>
        private string cropVarietyNameOriginal = "";
        private Guid cropVarietyIDOriginal = Guid.Empty;
        private double cropVarietyAcresOriginal;

        

        public ICommand PickCommandCrop => new DelegateCommand(() =>
        {
            CropListVisible = !CropListVisible;
        });

        /// <summary>
        /// Closes the crop list. When the variety list is about to open, it reloads the varieties
        /// for the crop of the currently stored variety, or clears the list when the variety ID is
        /// Guid.Empty.
        /// </summary>
        public ICommand PickCommandVariety => new DelegateCommand(() =>
        {
            CropListVisible = false;
            if (!CropVarietiesListVisible)
            {
                Crop = (_cropPlantingVariety.CropVarietyID != Guid.Empty) ? _cropPlantingVariety.CropVariety.Crop : null;
            }
            CropVarietiesListVisible = !CropVarietiesListVisible;
        });

        public string CropVarietyName
        {
            get
            {
                return _cropPlantingVariety.CropVarietyName;
            }
            // Typed free text replaces the name and clears the variety ID, which detaches it from
            // any catalogue variety, and closes both lists.
            set
            {
                _cropPlantingVariety.CropVarietyName = value;
                _cropPlantingVariety.CropVarietyID = Guid.Empty;
                CropListVisible = false;
                CropVarietiesListVisible = false;
                OnPropertyChanged(nameof(CropVarietyName));
            }
        }
        public string CropVarietyName2
        {
            get
            {
                return _cropPlantingVariety.CropVarietyName;
            }
            // Sets the name without clearing the ID or touching the lists. SetCropVariety relies
            // on this so it can store the catalogue ID right afterwards. It raises the
            // CropVarietyName notification so that controls bound to that property refresh.
            set
            {
                _cropPlantingVariety.CropVarietyName = value;
                OnPropertyChanged(nameof(CropVarietyName));
            }
        }

        public bool CropListVisible
        {
            get { return _cropListVisible; }
            set
            {
                _cropListVisible = value;
                OnPropertyChanged(nameof(CropListVisible));
            }
        }

        public bool CropVarietiesListVisible
        {
            get { return _cropVarietiesListVisible; }
            set
            {
                _cropVarietiesListVisible = value;
                OnPropertyChanged(nameof(CropVarietiesListVisible));
            }
        }

        public Crop Crop
        {
            get
            {
                return _crop;
                
            }
            // Setting a crop always clears the variety rows, and a null crop leaves the list
            // empty. Otherwise one row is built for each variety that Crop_Manager returns for the
            // crop.
            set
            {
                _crop = value;
                CropVarieties.Clear();
                if (_crop == null) { return; }
                foreach (CropVariety cropVariety in CropRecordsClientDB.Crop_Manager.CropVarieties(_crop))
                {
                    FarmEditCropPlantingVarietyEditViewModel cropPlantingVariety = new FarmEditCropPlantingVarietyEditViewModel(this);
                    cropPlantingVariety.setCropVariety(cropVariety);
                    CropVarieties.Add(cropPlantingVariety);
                }
            }
        }

        /// <summary>
        /// CropTypes is appended to and never cleared here. The view gives each call a fresh
        /// ViewModel, so rows are not duplicated.
        /// </summary>
        public void setCropPlantingVarietyEdit(CropPlantingVariety cropPlantingVariety)
        {
            _cropPlantingVariety = cropPlantingVariety;
            cropVarietyNameOriginal = cropPlantingVariety.CropVarietyName;
            cropVarietyIDOriginal = cropPlantingVariety.CropVarietyID;
            cropVarietyAcresOriginal = cropPlantingVariety.CropPlanting.Acres;
            OnPropertyChanged("CropVarietyName");
            _cropPlanting = cropPlantingVariety.CropPlanting;
            Crop = cropPlantingVariety.CropVariety.Crop;
            string country = _cropPlanting.Farm.Country; // defaults to "Canada"
            // An empty country falls back to "Canada" before the crop list for that country is
            // fetched.
            if (country == "") { country = "Canada"; }
            foreach (Crop crop in CropRecordsClientDB.Common.Crops(_cropPlanting.DBInfo, country))
            {
                FarmEditCropPlantingCropEditViewModel cropPlantingType = new FarmEditCropPlantingCropEditViewModel(this);
                cropPlantingType.setCropOnly(crop);
                CropTypes.Add(cropPlantingType);
            }
        }

        /// <summary>
        /// Choosing a crop loads its varieties and switches from the crop list to the variety list.
        /// </summary>
        public void SetNewCropPressed(Crop crop)
        {
            Crop = crop;
            CropListVisible = false;
            CropVarietiesListVisible = true;
        }

        /// <summary>
        /// Save runs only when the name, the variety ID or the planting acres differ from the
        /// values recorded at load. When none differ, the command neither saves nor raises the back
        /// event.
        /// </summary>
        public ICommand ButtonSaveCommand => new DelegateCommand(() =>
        {
            if ((cropVarietyNameOriginal != _cropPlantingVariety.CropVarietyName) ||
                (cropVarietyIDOriginal != _cropPlantingVariety.CropVarietyID) ||
                (cropVarietyAcresOriginal != _cropPlantingVariety.CropPlanting.Acres)
                )
            {
                _cropPlantingVariety.Save();
                RaiseBackEvent();
            }
        });

        public ICommand ButtonCancelCommand => new DelegateCommand(() =>
        {
            RaiseBackEvent();
        });


        public event ViewModelBackEvent onBackEvent;

        public void RaiseBackEvent()
        {
            if (onBackEvent == null) { return; }
            onBackEvent();
        }

        public void SetCropVariety(CropVariety cropVariety)
        {
            CropVarietyName2 = cropVariety.Description;
            _cropPlantingVariety.CropVarietyID = cropVariety.CropVarietyID;
            CropVarietiesListVisible = false;
        }
    }
}
