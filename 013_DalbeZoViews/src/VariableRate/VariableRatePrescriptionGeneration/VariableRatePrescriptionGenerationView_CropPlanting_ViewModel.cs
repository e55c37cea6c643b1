/*
 * Presents one crop planting as a selectable row for variable rate prescription generation and
 * works out which farm seed lot goes with it. setCropPlanting copies display values from a
 * CropPlanting, sorts the crop into canola, cereal or pulse by name, and keeps the planting for
 * later use. Reload re-reads the planting and runs it through the same path. Selecting the row
 * calls RefreshFarmSeedRateCalcs, which looks up seed rate calculations for the planting's first
 * variety, sets one visibility flag and fills SeedLotViewModels. The chosen lot ends up in
 * FarmSeedRateCalcID, either set automatically when there is exactly one lot or through
 * ChooseSeedLotCommand, and setCropPlanting must run before selection or Reload because both use
 * the stored planting.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;


namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    public class VariableRatePrescriptionGenerationView_CropPlanting_ViewModel : ViewModelBase
    {
        private string _fieldName = "";
        private string _description = "";
        private string _crop = "";
        /// <summary>
        /// Held as a double while the field's nominal acres below are a long, and Acres compares
        /// the two directly.
        /// </summary>
        private double cropPlantingAcres = 0;
        private long fieldAcresNominal = 0;
        /// <summary>
        /// Both IDs are read-only from outside and are filled only by setCropPlanting.
        /// </summary>
        private Guid cropPlantingID = Guid.Empty;
        private Guid fieldID = Guid.Empty;
        private CropPlanting _cropPlanting;
        private bool _isCanola = false;
        private bool _isCereal = false;
        private bool _isPulse = false;

        private string _seedRateStatus = "";

        private bool _cropPlantingSelected = false;
        private bool _showSeedLotMissing = false;
        private bool _showSeedLotSelection = false;
        private bool _showSeedLot = false;

        /// <summary>
        /// Placeholder text shown until a seed lot is picked automatically or through
        /// ChooseSeedLotCommand.
        /// </summary>
        private string _selectedSeedLotDescription = "Select Seed Lot";
        /// <summary>
        /// Public field that stays Guid.Empty until a lot is chosen; changing it raises no property
        /// change notice.
        /// </summary>
        public Guid FarmSeedRateCalcID = Guid.Empty;

        private RelayCommand<ViewModelBaseWPF> chooseSeedLotCommand;

        public VariableRatePrescriptionGenerationView_CropPlanting_ViewModel()
            : base()
        {
            Crop = "";
            // The refresh and Dispose clear and refill this same list instance rather than assign
            // a new one.
            SeedLotViewModels = new BindingList<VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel>();
        }
        public BindingList<VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel> SeedLotViewModels { get; set; }

        /// <summary>
        /// The setter only stores the reference; the display fields and IDs are filled only by
        /// setCropPlanting.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get { return _cropPlanting; }
            set { _cropPlanting = value; }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }
        public string Crop
        {
            get { return _crop; }
            set
            {
                _crop = value;
                RaisePropertyChanged("Crop");
            }
        }

        public bool IsCanola
        {
            get { return _isCanola; }
            set
            {
                _isCanola = value;
                RaisePropertyChanged("IsCanola");
            }
        }

        public bool IsCereal
        {
            get { return _isCereal; }
            set
            {
                _isCereal = value;
                RaisePropertyChanged("IsCereal");
            }
        }

        public bool IsPulse
        {
            get { return _isPulse; }
            set
            {
                _isPulse = value;
                RaisePropertyChanged("IsPulse");
            }
        }
        public Guid CropPlantingID
        {
            get { return cropPlantingID; }
        }
        public Guid FieldID
        {
            get { return fieldID; }
        }

        /// <summary>
        /// Computed from two backing fields, so setCropPlanting raises its change notice by hand. A
        /// planting of 80.5 acres on a 160-acre field gives "80.5 of 160"; when both are 160 it
        /// gives just "160".
        /// </summary>
        public string Acres
        {
            get
            {
                if (cropPlantingAcres != fieldAcresNominal)
                {
                    return String.Format("{0} of {1}",
                                            cropPlantingAcres.ToString("0.##"),
                                            fieldAcresNominal.ToString("0.##"));
                }
                else
                {
                    return String.Format("{0}", fieldAcresNominal.ToString("0.##"));
                }
            }
        }

        public bool CropPlantingSelected
        {
            get { return _cropPlantingSelected; }
            set
            {
                _cropPlantingSelected = value;
                RaisePropertyChanged("CropPlantingSelected"); // this is needed if we select the all checkbox, the individual ones need to be updated
                if (_cropPlantingSelected == true)   // want to get status when one of the items is selected - not when all selected
                {
                    // Every set to true queries again, even a repeated one; setting false leaves
                    // the earlier seed-lot flags, status and list as they were.
                    RefreshFarmSeedRateCalcs();
                }
            }
        }
        public string SeedRateStatus
        {
            get { return _seedRateStatus; }
            set
            {
                _seedRateStatus = value;
                RaisePropertyChanged("SeedRateStatus");
            }
        }

        public bool ShowSeedLotMissing
        {
            get { return _showSeedLotMissing; }
            set
            {
                _showSeedLotMissing = value;
                RaisePropertyChanged("ShowSeedLotMissing");
            }
        }

        public bool ShowSeedLotSelection
        {
            get { return _showSeedLotSelection; }
            set
            {
                _showSeedLotSelection = value;
                RaisePropertyChanged("ShowSeedLotSelection");
            }
        }

        public bool ShowSeedLot
        {
            get { return _showSeedLot; }
            set
            {
                _showSeedLot = value;
                RaisePropertyChanged("ShowSeedLot");
            }
        }

        public string SelectedSeedLotDescription
        {
            get { return _selectedSeedLotDescription; }
            set
            {
                _selectedSeedLotDescription = value;
                RaisePropertyChanged("SelectedSeedLotDescription");
            }
        }

        /// <summary>
        /// The planting and its Field must be non-null, because Field's name and nominal acres are
        /// read without a check.
        /// </summary>
        public void setCropPlanting(CropRecordsApp app, CropRecordsClientDB.CropPlanting cropplanting)
        {
            App = app;

            Description = cropplanting.PlantingDescription;
            if (Description != "")
            {
                // A field "North" with description "Early" shows as "North(Early)", with no space
                // before the bracket.
                FieldName = cropplanting.Field.FieldName + "(" + Description + ")";
            }
            else
            {
                FieldName = cropplanting.Field.FieldName;
            }

            cropPlantingAcres = cropplanting.Acres;
            fieldAcresNominal = cropplanting.Field.AcresNominal;
            cropPlantingID = cropplanting.CropPlantingID;
            fieldID = cropplanting.FieldID;
            Crop = cropplanting.CropsAndVarietiesPlantedString();
            // Acres has no setter, so its notice is raised here after both acre fields are set.
            RaisePropertyChanged("Acres");


            // The tests lowercase the crop string and match substrings independently, so a mixed
            // string such as "Wheat, Canola" sets both IsCereal and IsCanola.
            if (Crop.ToLower().Contains("canola"))
            { IsCanola = true; }
            else
            { IsCanola = false; }


            if (Crop.ToLower().Contains("wheat") ||
                Crop.ToLower().Contains("barley") ||
                Crop.ToLower().Contains("durum") ||
                Crop.ToLower().Contains("rye") ||
                Crop.ToLower().Contains("corn") ||
                Crop.ToLower().Contains("oats"))
            { IsCereal = true; }
            else
            { IsCereal = false; }

            // "pea" matches as a substring, so any crop name that contains those letters also sets
            // IsPulse, except pearl millet.
            if (Crop.ToLower().Contains("lentil") ||
                Crop.ToLower().Contains("bean") ||
                (Crop.ToLower().Contains("pea") && !Crop.ToLower().Contains("pearl millet")))
            { IsPulse = true; }
            else
            { IsPulse = false; }

            // Stored last; Reload and RefreshFarmSeedRateCalcs both read this field, so neither
            // can run before a first call here.
            _cropPlanting = cropplanting;
        }


        /// <summary>
        /// Reloads the stored entity and then re-applies it, so every display property and crop
        /// flag is set again from the fresh data.
        /// </summary>
        public void Reload()
        {
            _cropPlanting.Reload();
            setCropPlanting(this.App, _cropPlanting);
        }

        /// <summary>
        /// Looks up the farm's seed rate calculations for the planting's crop year and first
        /// variety, then shows one of three states: no lots, a single lot chosen for the user, or a
        /// list to pick from.
        /// </summary>
        private void RefreshFarmSeedRateCalcs()
        {
            Farm_Desktop farm = _cropPlanting.Farm;
            List<CropPlantingVariety> cropPlantingVarieties = CropPlantingManager.Varieties(_cropPlanting);
            CropVariety cropVariety = null;
            // Only the first variety is used, so a planting with several varieties is matched on
            // that one alone.
            if (cropPlantingVarieties.Count > 0)
            {
                cropVariety = cropPlantingVarieties[0].CropVariety;
            }

            List<FarmSeedRateCalc> seedrates = new List<FarmSeedRateCalc>();

            // All three flags are cleared first and at most one is set below. With no variety, all
            // stay false, while SeedRateStatus and SeedLotViewModels keep their earlier values.
            ShowSeedLotMissing = false;
            ShowSeedLotSelection = false;
            ShowSeedLot = false;

            if (cropVariety != null)
            {
                seedrates = Farm_Manager.SeedRatesForCropVariety(farm, _cropPlanting.CropYear, cropVariety);
                if (seedrates.Count == 0)
                {
                    // SeedLotViewModels is not cleared here, and the earlier selection and
                    // FarmSeedRateCalcID stay unchanged.
                    ShowSeedLotMissing = true;
                    SeedRateStatus = String.Format("No Seed Lots for {0}", cropVariety.CropAndVarietyString);
                }
                else if (seedrates.Count == 1)
                {
                    // With exactly one lot, that lot becomes the selection.
                    ShowSeedLot = true;
                    // The list is cleared and holds just this lot, and its description and ID are
                    // copied so the row is ready without any user action.
                    SeedRateStatus = "Found";
                    ViewModelBase_Manager.ClearBindingList<VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel>(SeedLotViewModels);
                    VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel singleVM = new VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel(seedrates[0]);
                    SeedLotViewModels.Add(singleVM);
                    SelectedSeedLotDescription = singleVM.SeedLotDescription;
                    FarmSeedRateCalcID = singleVM.FarmSeedRateCalcID;
                }
                else if (seedrates.Count > 1)
                {
                    // The list is rebuilt with one view model per lot, but the selection,
                    // FarmSeedRateCalcID and SeedRateStatus are left as they were until the user
                    // picks through ChooseSeedLotCommand.
                    ShowSeedLotSelection = true;

                    ViewModelBase_Manager.ClearBindingList<VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel>(SeedLotViewModels);
                    foreach (FarmSeedRateCalc rateCalc in seedrates)
                    {
                        VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel vm = new VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel(rateCalc);
                        SeedLotViewModels.Add(vm);
                    }
                }
            }
        }

        

        public RelayCommand<ViewModelBaseWPF> ChooseSeedLotCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                return chooseSeedLotCommand ?? (chooseSeedLotCommand = new RelayCommand<ViewModelBaseWPF>(ChooseSeedLotAction));
            }
        }
        /// <summary>
        /// Has no await, so it runs synchronously. A null argument or a view model of another type
        /// is ignored; otherwise the lot's description and ID become the current selection.
        /// </summary>
        private async Task ChooseSeedLotAction(ViewModelBaseWPF seedLotVM)
        {
            if((seedLotVM != null) && (seedLotVM is VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel))
            {
                VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel rateCalc = (VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel)seedLotVM;
                this.SelectedSeedLotDescription = rateCalc.SeedLotDescription;
                this.FarmSeedRateCalcID = rateCalc.FarmSeedRateCalcID;
            }
        }

        public override void Dispose()
        {
            // The seed lot list is emptied before the base class is disposed.
            ViewModelBase_Manager.ClearBindingList<VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel>(SeedLotViewModels);
            base.Dispose();
        }
    }
}
