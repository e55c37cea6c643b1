/*
 * Keeps the flat-rate expense state for one farm and crop year: a whole-farm rate and unit, plus
 * one row for each distinct planted crop/variety string, with chemical and other rates on each
 * row. Load or OnCropYearChanged must run before any rows exist. Each of them resets the unit from
 * the farm, applies the saved data and then rebuilds the rows. Edits to the whole-farm rate, the
 * unit, or a row's chemical or other rate fire DataChanged, and GetFlatRateExpensesData packs the
 * current values back into a YppFlatRateExpenses.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public class YPPFlatRateExpensesSection_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised after edits only. Load and OnCropYearChanged never raise it, because they write
        /// the backing fields directly and subscribe rows only after filling them.
        /// </summary>
        public event Action DataChanged;

        private CropRecordsClientDB.Farm_Desktop _farm;
        private int _cropYear;
        private double _wholeFarmFlatRatePerAcre = 0.0;

        public BindingList<FlatRateCropItem> FlatRateCropExpenses { get; set; } = new BindingList<FlatRateCropItem>();

        public double WholeFarmFlatRatePerAcre
        {
            get => _wholeFarmFlatRatePerAcre;
            set
            {
                // There is no equality check, so assigning the same value still notifies, rewrites
                // every row's WholeFarmRate and fires DataChanged.
                _wholeFarmFlatRatePerAcre = value;
                RaisePropertyChanged(nameof(WholeFarmFlatRatePerAcre));
                UpdateFlatRateTotals();
                DataChanged?.Invoke();
            }
        }

        /// <summary>
        /// Stays acres until Load derives the unit from the farm.
        /// </summary>
        private string _wholeFarmUnit = "ac";
        public string WholeFarmUnit
        {
            get => _wholeFarmUnit;
            set
            {
                if (_wholeFarmUnit != value)
                {
                    _wholeFarmUnit = value;
                    RaisePropertyChanged(nameof(WholeFarmUnit));
                    DataChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// A new list is built on each read.
        /// </summary>
        public List<string> WholeFarmUnitOptions => new() { "ac", "ha" };

        public void Load(CropRecordsClientDB.Farm_Desktop farm, int cropYear, YppFlatRateExpenses savedData = null)
        {
            _farm = farm;
            _cropYear = cropYear;

            // The farm's unit is applied first, and a non-empty saved unit overrides it below.
            _wholeFarmUnit = GetDefaultUnitFromFarm();
            RaisePropertyChanged(nameof(WholeFarmUnit));

            // With no saved data, the previous whole-farm rate is kept and copied into the new
            // rows (0.0 on the first load).
            if (savedData != null)
            {
                _wholeFarmFlatRatePerAcre = savedData.WholeFarmPrice;
                RaisePropertyChanged(nameof(WholeFarmFlatRatePerAcre));
                if (!string.IsNullOrEmpty(savedData.WholeFarmUnit))
                {
                    _wholeFarmUnit = savedData.WholeFarmUnit;
                    RaisePropertyChanged(nameof(WholeFarmUnit));
                }
            }

            LoadCropsForYear(savedData?.CropExpenses);
        }

        private string GetDefaultUnitFromFarm()
        {
            if (_farm == null) return "ac";
            // Case-insensitive: "Hectares", "HA" or "ha" give "ha"; any other value, including a
            // null unit, gives "ac".
            return _farm.AcresUnit?.ToLower() == "hectares" || _farm.AcresUnit?.ToLower() == "ha" ? "ha" : "ac";
        }

        /// <summary>
        /// Repeats Load's steps but keeps the current farm, so with no farm loaded the row list
        /// ends up empty.
        /// </summary>
        public void OnCropYearChanged(int cropYear, YppFlatRateExpenses savedData = null)
        {
            _cropYear = cropYear;
            _wholeFarmUnit = GetDefaultUnitFromFarm();
            RaisePropertyChanged(nameof(WholeFarmUnit));
            if (savedData != null)
            {
                _wholeFarmFlatRatePerAcre = savedData.WholeFarmPrice;
                RaisePropertyChanged(nameof(WholeFarmFlatRatePerAcre));
                if (!string.IsNullOrEmpty(savedData.WholeFarmUnit))
                {
                    _wholeFarmUnit = savedData.WholeFarmUnit;
                    RaisePropertyChanged(nameof(WholeFarmUnit));
                }
            }
            LoadCropsForYear(savedData?.CropExpenses);
        }

        private void LoadCropsForYear(List<YppFlatRateCropExpenseItem> savedItems = null)
        {
            // Handlers are detached before clearing, so rows being dropped can no longer raise
            // DataChanged.
            foreach (FlatRateCropItem item in FlatRateCropExpenses)
                item.PropertyChanged -= OnItemPropertyChanged;

            FlatRateCropExpenses.Clear();

            // With no farm, the list stays empty and the saved items are ignored.
            if (_farm == null) return;

            List<CropPlanting> cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(_farm, _cropYear);
            Dictionary<string, Guid> cropVarietyPairs = new Dictionary<string, Guid>();

            foreach (CropPlanting cp in cropPlantings)
            {
                string key = cp.CropsAndVarietiesPlantedString();
                // Blank strings are skipped, and only the first planting for each string counts.
                // That planting's first variety id, or Guid.Empty if it has none, identifies the
                // row.
                if (!string.IsNullOrWhiteSpace(key) && !cropVarietyPairs.ContainsKey(key))
                {
                    Guid varietyId = CropPlantingManager.Varieties(cp).FirstOrDefault()?.CropVarietyID ?? Guid.Empty;
                    cropVarietyPairs[key] = varietyId;
                }
            }

            // Rows are ordered by crop string. Each row starts with the current whole-farm rate
            // and zero chemical and other rates.
            foreach (var crop in cropVarietyPairs.OrderBy(c => c.Key))
            {
                FlatRateCropItem item = new FlatRateCropItem
                {
                    CropVarietyId = crop.Value,
                    CropName = crop.Key,
                    WholeFarmRate = _wholeFarmFlatRatePerAcre,
                    ChemicalRate = 0.0,
                    OtherRate = 0.0
                };

                // A saved entry matches on a non-empty equal variety id or on an identical crop
                // name, and the first match in list order wins. A saved row therefore still
                // applies after its crop string changes, as long as the variety id is the same.
                YppFlatRateCropExpenseItem saved = savedItems?.FirstOrDefault(
                    s => (s.CropVarietyId != Guid.Empty && s.CropVarietyId == crop.Value)
                      || s.CropName == crop.Key);
                if (saved != null)
                {
                    item.ChemicalRate = saved.ChemicalPrice;
                    item.OtherRate = saved.OtherPrice;
                }

                // Subscribed after the saved rates are applied, so loading itself fires no
                // DataChanged.
                item.PropertyChanged += OnItemPropertyChanged;
                FlatRateCropExpenses.Add(item);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // WholeFarmRate and TotalRate changes are ignored here, because the
            // WholeFarmFlatRatePerAcre setter already fires DataChanged once for the whole batch.
            if (e.PropertyName == nameof(FlatRateCropItem.ChemicalRate) || e.PropertyName == nameof(FlatRateCropItem.OtherRate))
                DataChanged?.Invoke();
        }

        /// <summary>
        /// The whole-farm rate is saved once at the top level; each crop entry carries only its
        /// chemical and other rates.
        /// </summary>
        public YppFlatRateExpenses GetFlatRateExpensesData()
        {
            return new YppFlatRateExpenses
            {
                WholeFarmPrice = WholeFarmFlatRatePerAcre,
                WholeFarmUnit = WholeFarmUnit,
                CropExpenses = FlatRateCropExpenses.Select(item => new YppFlatRateCropExpenseItem
                {
                    CropVarietyId = item.CropVarietyId,
                    CropName = item.CropName,
                    ChemicalPrice = item.ChemicalRate,
                    OtherPrice = item.OtherRate
                }).ToList()
            };
        }

        /// <summary>
        /// Each assignment raises that row's WholeFarmRate and TotalRate notifications only when
        /// the value differs.
        /// </summary>
        private void UpdateFlatRateTotals()
        {
            foreach (FlatRateCropItem item in FlatRateCropExpenses)
                item.WholeFarmRate = WholeFarmFlatRatePerAcre;
        }

        public override void Dispose()
        {
            // Unsubscribed before the list is cleared, so the rows keep no delegate pointing back
            // at this view model.
            foreach (FlatRateCropItem item in FlatRateCropExpenses)
                item.PropertyChanged -= OnItemPropertyChanged;
            ViewModelBase_Manager.ClearBindingList(FlatRateCropExpenses);
            base.Dispose();
        }
    }
}
