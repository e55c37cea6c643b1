/*
 * Edits one persisted seed-rate calculation record for a crop variety and works out its seeding
 * rate. The text properties parse what the user types and write it into the shared
 * FarmSeedRateCalc record. When an input that affects the rate changes, the rate is recalculated
 * through RecalculateSeedRate, change is announced for SeedingRate and the record is saved.
 * Reading SeedingRate in turn raises change for the two derived display values. The constructor
 * builds the crop list from the parent view model and then selects the record's crop, which fills
 * the plant stand choices.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Seeding;
using System;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.FarmView.SeedRateCalculatorView
{
    public class SeedRate_ViewModel : ViewModelBase, IComparable<SeedRate_ViewModel>
    {
        #region Props

        /// <summary>
        /// The backing record that every property reads and writes. Each setter that changes it
        /// calls Save, so the record stays persisted after each edit.
        /// </summary>
        FarmSeedRateCalc farmSeedRateCalc;
    
        /// <summary>
        /// Supplies the shared crop list to the constructor and the app state that
        /// SetDesiredPlantStandList reads.
        /// </summary>
        private SeedRateCalculator_ViewModel parentViewModel;

        CropVarietyListItem selectedCrop;
        public CropVarietyListItem SelectedCrop
        {
            get { return selectedCrop; }
            // Stores the selection first, because SetDesiredPlantStandList reads selectedCrop. The
            // record is saved only when the variety ID actually differs, so re-selecting the
            // current crop writes nothing.
            set
            {
                selectedCrop = value;

                if (farmSeedRateCalc.CropVarietyID != selectedCrop.CropVarietyID)
                {
                    farmSeedRateCalc.CropVarietyID = selectedCrop.CropVarietyID;

                    farmSeedRateCalc.Save();                
                }

                // Runs on every assignment, even when the ID is unchanged, so the plant stand list
                // is always rebuilt for the selected crop.
                SetDesiredPlantStandList();

                RaisePropertyChanged(nameof(SelectedCrop));
            }

        }
             
        /// <summary>
        /// Holds one entry per selectable variety. If the record's own variety is missing from the
        /// parent's list, an extra entry for it sits at index 0.
        /// </summary>
        public BindingList<CropVarietyListItem> Crops { get; set; }

        /// <summary>
        /// Clears the choices first, so a null selection leaves the list empty. The unit is set
        /// only while the record has no desired stand (0), so a stand the user already entered
        /// keeps its unit.
        /// </summary>
        private void SetDesiredPlantStandList()
        {
            DesiredPlantStandList.Clear();

            if(selectedCrop != null)
            {
                // Loads the variety from the database by ID to reach its crop and that crop's
                // plant stand data.
                var crop = new CropVariety(farmSeedRateCalc.DBInfo, selectedCrop.CropVarietyID).Crop;
                
                var list = Crop_Manager.GetTargetPlantStandsList(crop.PlantStands);
                foreach (double item in list)
                {
                    // Formats each stand with "0.##", so 32.5 becomes "32.5" and 30.0 becomes
                    // "30".
                    DesiredPlantStandList.Add(item.ToString("0.##"));
                }

                if (farmSeedRateCalc.DesiredPlantStand == 0)
                {

                    // Goes through the DesiredPlantStandUnit setter, which also recalculates the
                    // rate and saves the record.
                    DesiredPlantStandUnit = IPlantStandObservation_Manager.GetPlantStandUnit(crop, parentViewModel.App.NavigationState.ClientDeviceUser.Contact.Company);
                }
            }
        
        }
        
        public string SeedLot
        {
            get
            {                
                return farmSeedRateCalc.SeedLot;
            }
            set
            {
                // Saves only when the text actually differs, so rebinding the same value causes no
                // write.
                if (farmSeedRateCalc.SeedLot != value)
                {
                    farmSeedRateCalc.SeedLot = value;

                    farmSeedRateCalc.Save();
                }
            }
        }
            
        /// <summary>
        /// Maps between the stored token "grams" and the display label "TKW (grams)" used in
        /// TKW_UnitList. Any other unit is shown and stored unchanged.
        /// </summary>
        public string TKW_Unit
        {
            get
            {
                if(farmSeedRateCalc.TKW_Unit == "grams")
                {
                    return "TKW (grams)";
                }
                 
                return farmSeedRateCalc.TKW_Unit;
            }
            set
            {
                var saveValue = value;

                if (value == "TKW (grams)")
                {
                    saveValue = "grams";
                }


                // The rate is recalculated and stored before Save, so the saved record holds a
                // rate that matches the new unit. Nothing happens when the mapped value is
                // unchanged.
                if (farmSeedRateCalc.TKW_Unit != saveValue)                
                {
                    farmSeedRateCalc.TKW_Unit = saveValue;

                    farmSeedRateCalc.SeedingRate = RecalculateSeedRate();

                    OnPropertyChanged(nameof(SeedingRate));

                    farmSeedRateCalc.Save();

                    RaisePropertyChanged(nameof(TKW_Unit));
                }
            }
        }

        /// <summary>
        /// Displays up to three decimals. Text that double.TryParse cannot parse, for example "abc"
        /// or an empty string, is ignored and the record keeps its old TKW.
        /// </summary>
        public string TKW
        {
            get
            {
                return farmSeedRateCalc.TKW.ToString("0.###");
            }
            set
            {
                double tempDouble = 0;

                if (double.TryParse(value, out tempDouble))
                {
                    if (farmSeedRateCalc.TKW != tempDouble)
                    {
                        farmSeedRateCalc.TKW = tempDouble;

                        farmSeedRateCalc.SeedingRate = RecalculateSeedRate();

                        OnPropertyChanged(nameof(SeedingRate));

                        farmSeedRateCalc.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other inputs, this setter has no equality check, so every assignment
        /// recalculates the rate and saves.
        /// </summary>
        public string DesiredPlantStandUnit
        {
            get
            {
                return farmSeedRateCalc.DesiredPlantStandUnit;
            }
            set
            {
                farmSeedRateCalc.DesiredPlantStandUnit = value;

                farmSeedRateCalc.SeedingRate = RecalculateSeedRate();

                RaisePropertyChanged(nameof(SeedingRate));

                farmSeedRateCalc.Save();

                RaisePropertyChanged(nameof(DesiredPlantStandUnit));
            }
        }

        /// <summary>
        /// Shown with one decimal. Parsing and saving follow the same pattern as TKW.
        /// </summary>
        public string DesiredPlantStand
        {
            get
            {
                return farmSeedRateCalc.DesiredPlantStand.ToString("0.#");
            }
            set
            {
                double tempDouble = 0;

                if (double.TryParse(value, out tempDouble))
                {
                    if (farmSeedRateCalc.DesiredPlantStand != tempDouble)
                    {
                        farmSeedRateCalc.DesiredPlantStand = tempDouble;

                        farmSeedRateCalc.SeedingRate = RecalculateSeedRate();

                        OnPropertyChanged(nameof(SeedingRate));

                        farmSeedRateCalc.Save();
                    }
                }

            }
        }

        /// <summary>
        /// Formatted target stands for the selected crop. It must exist before SelectedCrop is
        /// first set, because the setter clears it.
        /// </summary>
        public BindingList<string> DesiredPlantStandList { get; set; }

        /// <summary>
        /// A percentage kept as entered, for example 90 means 90 percent. It feeds
        /// RecalculateSeedRate.
        /// </summary>
        public string Germination
        {
            get
            {
                return farmSeedRateCalc.GerminationPct.ToString("0.#");
            }
            set
            {
                double tempDouble = 0;
                if (double.TryParse(value, out tempDouble))
                {
                    if (farmSeedRateCalc.GerminationPct != tempDouble)
                    {
                        farmSeedRateCalc.GerminationPct = tempDouble;

                        farmSeedRateCalc.SeedingRate = RecalculateSeedRate();

                        OnPropertyChanged(nameof(SeedingRate));

                        farmSeedRateCalc.Save();
                    }
                }
                
            }
        }
        
        /// <summary>
        /// A percentage, for example 10 means 10 percent. It is handled the same way as
        /// Germination.
        /// </summary>
        public string Mortality
        {
            get
            {
                return farmSeedRateCalc.MortalityPct.ToString("0.#");
            }
            set
            {
                double tempDouble = 0;
                if (double.TryParse(value, out tempDouble))
                {
                    if (farmSeedRateCalc.MortalityPct != tempDouble)
                    {
                        farmSeedRateCalc.MortalityPct = tempDouble;

                        farmSeedRateCalc.SeedingRate = RecalculateSeedRate();

                        OnPropertyChanged(nameof(SeedingRate));

                        farmSeedRateCalc.Save();
                    }
                }

            }
        }
        
        /// <summary>
        /// Read-only. Each read raises change for the two values derived from the rate, so anything
        /// bound to them refreshes whenever the rate is shown.
        /// </summary>
        public string SeedingRate
        {
            get
            {
                OnPropertyChanged(nameof(SeedingRateBeforeGermAndMortality));
                OnPropertyChanged(nameof(SeedPerLb));


                return farmSeedRateCalc.SeedingRate.ToString("0.##");
            }          
        }

        public string SeedingRateBeforeGermAndMortality
        {
            get
            {
                // Turns mortality into a survival fraction: 10 percent gives 0.9.
                double mortality = (100 - farmSeedRateCalc.MortalityPct ) / 100;

                double germ = farmSeedRateCalc.GerminationPct / 100d;

                // This multiplies the rate by germination and survival. With a rate of 100, 90
                // percent germination and 10 percent mortality: 100 * (0.9 * 90) / 100 = 81.
                return ((farmSeedRateCalc.SeedingRate * (germ * (mortality * 100)))/ 100f).ToString("0.##");
            }
        }

        /// <summary>
        /// Converts TKW to seeds per pound. With grams, 40 g gives 453.592 * 1000 / 40 ≈ 11339.8.
        /// With kg per 140,000 kernels, 10 gives 140000 / 22.046 ≈ 6350.36.
        /// </summary>
        public string SeedPerLb
        {
            get
            {

                if(farmSeedRateCalc.TKW > 0)
                {
                    if(farmSeedRateCalc.TKW_Unit == "grams")
                    {
                        return ((1d / farmSeedRateCalc.TKW) * 453.592 * 1000d).ToString("0.##");
                    }                    
                    else if(farmSeedRateCalc.TKW_Unit == "kg/140,000 kernel")
                    {
                        return (140000d / (farmSeedRateCalc.TKW * 2.2046)).ToString("0.##");
                    }                    
                    // Any other unit, such as "seeds/lb", returns TKW as it stands.
                    return (farmSeedRateCalc.TKW).ToString("0.##");
                }
                
                // A TKW of zero or below also returns the value unconverted, so the division is
                // never reached.
                return (farmSeedRateCalc.TKW).ToString("0.##");

            }
        }

        /// <summary>
        /// Stored separately and never touched by RecalculateSeedRate. It saves only when the
        /// parsed value changes.
        /// </summary>
        public string AltSeedingRate
        {
            get
            {
                return farmSeedRateCalc.AltSeedingRate.ToString("0.##");
            }
            set
            {

                double tempDouble = 0;

                if (double.TryParse(value, out tempDouble))
                {
                    if (farmSeedRateCalc.AltSeedingRate != tempDouble)
                    {
                        farmSeedRateCalc.AltSeedingRate = tempDouble;

                        farmSeedRateCalc.Save();
                    }
                }

            }
        }
        #endregion

        #region Helpers
        string cropName = "";       


        /// <summary>
        /// Fixed unit choices offered for the desired plant stand.
        /// </summary>
        public BindingList<string> PlantStandUnits { get; set; } = new BindingList<string>()
        {

            "plants/ft2"
            , "plants/acre"

        };

        /// <summary>
        /// The display labels for the TKW unit. The first one is mapped to "grams" by TKW_Unit.
        /// </summary>
        public BindingList<string> TKW_UnitList { get; set; } = new BindingList<string>()
        {
            "TKW (grams)"
            , "seeds/lb"
            , "kg/140,000 kernel"
        };
      

        #endregion

        public SeedRate_ViewModel(FarmSeedRateCalc farmSeedRateCalc, SeedRateCalculator_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.farmSeedRateCalc = farmSeedRateCalc;

            cropName = Guid.NewGuid().ToString();

            DesiredPlantStandList = new BindingList<string>();
            
            Crops = new BindingList<CropVarietyListItem>();

           CropVarietyListItem crop = null;

            // Reuses the parent's own list item when the record's variety is among the parent's
            // crops.
            if(parentViewModel.Crops.Any(t => t.CropVarietyID == this.farmSeedRateCalc.CropVarietyID))
            {
                crop = parentViewModel.Crops.First(t => t.CropVarietyID == this.farmSeedRateCalc.CropVarietyID);
            }
            else
            {
                // Otherwise builds an item from the database for the record's variety and marks it
                // with red text. It is added first, so it heads Crops.
                var tempCropVariety = new CropVariety(farmSeedRateCalc.DBInfo, this.farmSeedRateCalc.CropVarietyID);

                var newCrop = new CropVarietyListItem();

                newCrop.CropAndVariety = tempCropVariety.CropAndVarietyString;
                newCrop.CropVarietyID = this.farmSeedRateCalc.CropVarietyID;
                newCrop.TextColor = "Red";

                Crops.Add(newCrop);

                crop = newCrop;
            }

            // The parent's crops are then appended after any extra item.
            foreach (var item in parentViewModel.Crops)
            {
                Crops.Add(item);
            }
            
            // Goes through the setter. The ID already matches, so no save happens, but the plant
            // stand list is filled.
            SelectedCrop = crop;
        }
                
        /// <summary>
        /// Passes the six record inputs to the shared helper. Callers store the result in
        /// SeedingRate before calling Save.
        /// </summary>
        private double RecalculateSeedRate()
        {
            return SeedingRateCalculator_Helper.CalculateSeedingRate(                
                  farmSeedRateCalc.TKW,
                  farmSeedRateCalc.TKW_Unit,
                  farmSeedRateCalc.DesiredPlantStand,
                  farmSeedRateCalc.DesiredPlantStandUnit,
                  farmSeedRateCalc.GerminationPct,
                  farmSeedRateCalc.MortalityPct);
        }

        public void Delete()
        {
            // Skips records already flagged as deleted, so repeated calls delete once.
            if (!farmSeedRateCalc.Deleted)
            {
                farmSeedRateCalc.Delete();
            }
        }

        public int CompareTo(SeedRate_ViewModel item2)
        {        
            // Orders entries by the selected crop's CropAndVariety text, so sorting a collection
            // of these lists them by crop name.
            return this.SelectedCrop.CropAndVariety.CompareTo(item2.SelectedCrop.CropAndVariety);
        }
    }
}
