/*
 * Builds the crop price grid for a farm's crop year. LoadCropsForYear turns the year's plantings
 * into one CropPriceItem per distinct planted-crop string, grouped by crop group and seeded from
 * saved prices. RebuildDisplayList then shows either each variety row or a single group row per
 * group, depending on the group's by-variety setting. A group row's price or unit edit is copied
 * to its varieties, and any price or unit edit raises DataChanged for the owner to save.
 * GetIncomeData writes out one item per variety in either mode, using the group price for grouped
 * crops.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    public class YPPIncomeRatesSection_ViewModel : ViewModelBase
    {
        private Farm_Desktop? _farm;
        private int _cropYear;

        // The flat list displayed in the grid (group rows + expanded variety rows)
        public BindingList<CropPriceItem> CropPrices { get; set; } = new BindingList<CropPriceItem>();

        // All variety-level items grouped by crop name (always stored)
        private Dictionary<string, List<CropPriceItem>> _allVarietyItems = new Dictionary<string, List<CropPriceItem>>();

        // Per-crop setting: key = crop name, value = true when "use by variety" is enabled
        private Dictionary<string, bool> _cropPriceByVarietySettings = new Dictionary<string, bool>();

        public ICommand OpenCropPriceSettingsCommand { get; }

        public event Action? DataChanged;

        public YPPIncomeRatesSection_ViewModel()
        {
            OpenCropPriceSettingsCommand = new DelegateCommand(OpenCropPriceSettings);
        }

        public void Load(Farm_Desktop farm, int cropYear, List<YppIncomeItem>? savedItems = null, Dictionary<string, bool>? cropPriceByVarietySettings = null)
        {
            _farm = farm;
            _cropYear = cropYear;
            // A null settings map means no group is priced by variety.
            _cropPriceByVarietySettings = cropPriceByVarietySettings ?? new Dictionary<string, bool>();
            LoadCropsForYear(savedItems);
        }

        public void OnCropYearChanged(int cropYear, List<YppIncomeItem>? savedItems = null, Dictionary<string, bool>? cropPriceByVarietySettings = null)
        {
            _cropYear = cropYear;
            _cropPriceByVarietySettings = cropPriceByVarietySettings ?? new Dictionary<string, bool>();
            LoadCropsForYear(savedItems);
        }

        private void LoadCropsForYear(List<YppIncomeItem>? savedItems = null)
        {
            // Handlers are detached before clearing so that discarded items stop raising
            // DataChanged.
            foreach (var item in CropPrices)
                item.PropertyChanged -= OnItemPropertyChanged;
            CropPrices.Clear();
            _allVarietyItems.Clear();

            // Without a farm the grid stays empty and GetIncomeData returns an empty list.
            if (_farm == null)
                return;

            var cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(_farm, _cropYear);

            // Collect distinct variety entries (variety name → variety ID and group name)
            var distinctEntries = new Dictionary<string, (Guid varietyId, string groupName)>();
            foreach (var cp in cropPlantings)
            {
                string varietyName = cp.CropsAndVarietiesPlantedString();
                // Entries are keyed by the planted string. The first planting with a given string
                // wins, and later duplicates and blank strings are skipped.
                if (string.IsNullOrWhiteSpace(varietyName) || distinctEntries.ContainsKey(varietyName))
                    continue;

                // Only the first variety's ID is kept, and a planting with no varieties gets
                // Guid.Empty.
                Guid varietyId = cp.Varieties().FirstOrDefault()?.CropVarietyID ?? Guid.Empty;
                string groupName = cp.CropGroup()?.Trim() ?? string.Empty;
                // A blank group, or one named Other in any case, becomes its own group named after
                // the crop. This keeps unrelated crops in Other from sharing one price row.
                if (string.IsNullOrEmpty(groupName) || groupName.Equals("Other", StringComparison.OrdinalIgnoreCase))
                    groupName = varietyName;

                distinctEntries[varietyName] = (varietyId, groupName);
            }

            // Build per-variety CropPriceItems
            foreach (var crop in distinctEntries.OrderBy(c => c.Key))
            {
                var item = new CropPriceItem
                {
                    CropVarietyId = crop.Value.varietyId,
                    CropName = crop.Key,
                    CropGroupName = crop.Value.groupName,
                    PricePerUnit = 0,
                    Unit = "bu",
                };

                // A saved item matches on a non-empty equal variety ID or on an equal crop name,
                // and the first match in saved order is used. For example, a saved item with an
                // empty ID and the name of this entry supplies its price.
                var savedItem = savedItems?.FirstOrDefault(s =>
                    (s.CropVarietyId != Guid.Empty && s.CropVarietyId == crop.Value.varietyId) ||
                    s.CropName == crop.Key);

                if (savedItem != null)
                {
                    item.PricePerUnit = savedItem.Price;
                    // A blank saved unit falls back to "bu".
                    item.Unit = string.IsNullOrEmpty(savedItem.Unit) ? "bu" : savedItem.Unit;
                }

                if (!_allVarietyItems.ContainsKey(item.CropGroupName))
                    _allVarietyItems[item.CropGroupName] = new List<CropPriceItem>();
                _allVarietyItems[item.CropGroupName].Add(item);
            }

            RebuildDisplayList();
        }

        private void RebuildDisplayList()
        {
            foreach (var item in CropPrices)
                item.PropertyChanged -= OnItemPropertyChanged;
            CropPrices.Clear();

            foreach (var kvp in _allVarietyItems.OrderBy(g => g.Key))
            {
                string groupName = kvp.Key;
                var varietyItems = kvp.Value;

                // Groups absent from the settings map default to a single group row.
                bool byVariety = _cropPriceByVarietySettings.TryGetValue(groupName, out bool v) && v;

                if (byVariety)
                {
                    foreach (var item in varietyItems)
                    {
                        item.IsGroupRow = false;
                        item.PropertyChanged += OnItemPropertyChanged;
                        CropPrices.Add(item);
                    }
                }
                else
                {
                    // Show a single group row using the highest variety price
                    double groupPrice = varietyItems.Max(v => v.PricePerUnit);
                    // The group row is created fresh on each rebuild and is not stored in
                    // _allVarietyItems. GetIncomeData reads it back from CropPrices.
                    var groupItem = new CropPriceItem
                    {
                        CropVarietyId = Guid.Empty,
                        CropName = groupName,
                        CropGroupName = groupName,
                        IsGroupRow = true,
                        PricePerUnit = groupPrice,
                        Unit = varietyItems.MaxBy(v => v.PricePerUnit).Unit,
                    };
                    groupItem.PropertyChanged += OnItemPropertyChanged;
                    CropPrices.Add(groupItem);
                }
            }
        }

        /// <summary>
        /// Reacts only to price and unit edits on displayed rows; other property changes are
        /// ignored.
        /// </summary>
        private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CropPriceItem.PricePerUnit) ||
                e.PropertyName == nameof(CropPriceItem.Unit))
            {
                // When a group row's price or unit changes, update all underlying variety items
                if (sender is CropPriceItem groupItem && groupItem.IsGroupRow)
                {
                    if (_allVarietyItems.TryGetValue(groupItem.CropGroupName, out var varietyItems))
                    {
                        foreach (var v in varietyItems)
                        {
                            // The price is copied on either kind of edit, and the unit only on a
                            // unit edit. While a group row is shown, its variety items are not
                            // subscribed, so these writes do not re-enter this handler.
                            v.PricePerUnit = groupItem.PricePerUnit;
                            if (e.PropertyName == nameof(CropPriceItem.Unit))
                                v.Unit = groupItem.Unit;
                        }
                    }
                }
                // Fires once per edit, for variety rows and group rows alike.
                DataChanged?.Invoke();
            }
        }

        private void OpenCropPriceSettings()
        {
            // Only groups with more than one variety are offered for by-variety pricing.
            var groupsWithVarieties = _allVarietyItems
                .Where(g => g.Value.Count > 1)
                .Select(g => g.Key)
                .ToList();

            var dialog = new CropPriceSettingsDialog(_cropPriceByVarietySettings, groupsWithVarieties);

            // The owner is the active window, otherwise the main window, otherwise none.
            var owner = System.Windows.Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive)
                        ?? System.Windows.Application.Current?.MainWindow;

            if (owner != null)
                dialog.Owner = owner;

            // Cancelling leaves the settings and the grid unchanged and raises no DataChanged.
            if (dialog.ShowDialog() == true)
            {
                _cropPriceByVarietySettings = dialog.ResultSettings;
                RebuildDisplayList();
                DataChanged?.Invoke();
            }
        }

        /// <summary>
        /// Emits one item per variety in both modes, so a group later switched to by-variety still
        /// finds a saved price for each variety.
        /// </summary>
        public List<YppIncomeItem> GetIncomeData()
        {
            var result = new List<YppIncomeItem>();
            foreach (var kvp in _allVarietyItems)
            {
                string groupName = kvp.Key;
                var varietyItems = kvp.Value;

                bool byVariety = _cropPriceByVarietySettings.TryGetValue(groupName, out bool v) && v;

                if (byVariety)
                {
                    foreach (var item in varietyItems)
                    {
                        result.Add(new YppIncomeItem
                        {
                            CropVarietyId = item.CropVarietyId,
                            CropName = item.CropName,
                            CropGroupName = item.CropGroupName,
                            Price = item.PricePerUnit,
                            Unit = item.Unit,
                        });
                    }
                }
                else
                {
                    // Use the group row's price so group-level edits are preserved on save
                    var groupRow = CropPrices.FirstOrDefault(c => c.IsGroupRow && c.CropGroupName == groupName);
                    // If the group row is not in the grid, this falls back to the highest variety
                    // price and to "bu".
                    double price = groupRow?.PricePerUnit ?? varietyItems.Max(v => v.PricePerUnit);
                    string unit = groupRow?.Unit ?? "bu";

                    foreach (var item in varietyItems)
                    {
                        result.Add(new YppIncomeItem
                        {
                            CropVarietyId = item.CropVarietyId,
                            CropName = item.CropName,
                            CropGroupName = item.CropGroupName,
                            Price = price,
                            Unit = unit,
                        });
                    }
                }
            }
            return result;
        }

        public Dictionary<string, bool> GetCropPriceSettings()
        {
            // Returns a copy, so changes made by the caller do not alter the settings held here.
            return new Dictionary<string, bool>(_cropPriceByVarietySettings);
        }

        /// <summary>
        /// Detaches the item handlers before clearing the list, so no item raises DataChanged after
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            foreach (var item in CropPrices)
                item.PropertyChanged -= OnItemPropertyChanged;
            ViewModelBase_Manager.ClearBindingList(CropPrices);
            _allVarietyItems.Clear();
            base.Dispose();
        }
    }
}
