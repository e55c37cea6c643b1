/*
 * Labels one farm seed-rate calculation for selection, keeping its id alongside a display text.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    public class VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel : ViewModelBase
    {
        #region Constructors
        public VariableRatePrescriptionGenerationView_CropPlanting_SeedLot_ViewModel(FarmSeedRateCalc farmSeedRateCalc)
        {
            FarmSeedRateCalcID = farmSeedRateCalc.FarmSeedRateCalcID;
            // A named seed lot is shown as it is. Otherwise the rate and unit are shown: for
            // example, a rate of 1.456 with unit "bu/ac" gives "1.46 bu/ac".
            if (farmSeedRateCalc.SeedLot != string.Empty)
            {
                SeedLotDescription = farmSeedRateCalc.SeedLot;
            }
            else
            {
                SeedLotDescription = farmSeedRateCalc.SeedingRate.ToString("0.##") + " " + farmSeedRateCalc.SeedingRateUnit;
            }
        }
        #endregion

        #region Public Variables
        public string SeedLotDescription
        {
            get => _seedLotDescription;
            set
            {
                _seedLotDescription = value;
                OnPropertyChanged("SeedLotDescription");
            }
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// A public field, set once in the constructor, that ties the label back to its
        /// calculation.
        /// </summary>
        public Guid FarmSeedRateCalcID = Guid.Empty;
        private string _seedLotDescription = string.Empty;
        #endregion
    }
}
