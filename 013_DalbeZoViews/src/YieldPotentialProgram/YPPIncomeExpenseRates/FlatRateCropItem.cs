/*
 * Row model for one crop's flat-rate expense. It stores three component rates, and TotalRate is
 * their sum, computed on each read. Each rate setter raises a TotalRate change only when
 * SetProperty returns true, so a bound total refreshes whenever one of its parts actually changes.
 */
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public class FlatRateCropItem : NotifyBase
    {
        private string _cropName;
        private double _wholeFarmRate;
        private double _chemicalRate;
        private double _otherRate;

        public Guid CropVarietyId { get; set; } = Guid.Empty;

        public string CropName
        {
            get => _cropName;
            set => SetProperty(ref _cropName, value);
        }

        public double WholeFarmRate
        {
            get => _wholeFarmRate;
            set
            {
                if (SetProperty(ref _wholeFarmRate, value))
                    OnPropertyChanged(nameof(TotalRate));
            }
        }

        public double ChemicalRate
        {
            get => _chemicalRate;
            set
            {
                if (SetProperty(ref _chemicalRate, value))
                    OnPropertyChanged(nameof(TotalRate));
            }
        }

        public double OtherRate
        {
            get => _otherRate;
            set
            {
                if (SetProperty(ref _otherRate, value))
                    OnPropertyChanged(nameof(TotalRate));
            }
        }

        /// <summary>
        /// Example: 12.5 + 3 + 1.5 gives 17. Nothing is stored here, so the total cannot drift from
        /// its parts.
        /// </summary>
        public double TotalRate => WholeFarmRate + ChemicalRate + OtherRate;
    }
}
