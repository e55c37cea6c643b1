/*
 * Per-crop-group toggle shown by the settings dialog. Only PriceByVariety raises change
 * notifications; the dialog sets CropGroupName once when it creates the item.
 */
using CropRecordsWPF;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public class CropPriceSettingItem : NotifyBase
    {
        public string CropGroupName { get; set; }

        bool _priceByVariety;
        public bool PriceByVariety
        {
            get => _priceByVariety;
            set => SetProperty(ref _priceByVariety, value);
        }
    }
}
