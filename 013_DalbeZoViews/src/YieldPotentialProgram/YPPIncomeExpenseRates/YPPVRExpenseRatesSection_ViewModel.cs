/*
 * Builds the three editable price grids of a variable-rate expense section and turns them back
 * into a flat list for saving. Load or OnCropYearChanged stores the farm, year and previously
 * saved items, then rebuilds the fertilizer grid from the year's fertility plan blends and
 * fertilizers, the seed grid from the year's crop plantings, and the chemical grid from saved
 * chemical rows alone. For fertilizers and seeds, saved rows only lend their price and unit to
 * rows the farm data produces, so a saved row that matches no current product is not carried
 * forward. Every row is subscribed to OnItemPropertyChanged, which turns edits into the
 * DataChanged event, and each rebuild and Dispose detaches those handlers first.
 * GetVariableRateExpensesData produces a list of the same shape that Load accepts as saved items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.YieldPotentialProgram.YPPIncomeExpenseRates
{
    /// <summary>
    /// View model for variable rate expenses section
    /// Contains three grids: Fertilizer, Seed, and Chemical
    /// </summary>
    public class YPPVRExpenseRatesSection_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by Load and kept across crop-year changes; while it is null, LoadBlendsForYear
        /// clears the fertilizer grid and stops there.
        /// </summary>
        private Farm_Desktop _farm;
        private int _cropYear;
        /// <summary>
        /// Rows from an earlier save, read only while the grids are rebuilt; null is treated as
        /// having no saved rows.
        /// </summary>
        private List<YppVariableRateExpenseItem> _savedItems;

        /// <summary>
        /// Event fired when any data changes
        /// </summary>
        public event Action DataChanged;

        /// <summary>
        /// Fertilizer grid, holding both blend rows and single-fertilizer rows, all with category
        /// Fertilizer.
        /// </summary>
        public BindingList<VRExpenseItem> VRBlendExpenses { get; set; } = new BindingList<VRExpenseItem>();
        /// <summary>
        /// Seed grid, with one row per distinct crops-and-varieties text of the year's plantings.
        /// </summary>
        public BindingList<VRExpenseItem> VRSeedExpenses { get; set; } = new BindingList<VRExpenseItem>();
        /// <summary>
        /// Chemical grid, the only grid whose rows the user can add and delete.
        /// </summary>
        public BindingList<VRExpenseItem> VRChemicalExpenses { get; set; } = new BindingList<VRExpenseItem>();

        /// <summary>
        /// Command to add a new chemical row
        /// </summary>
        public ICommand AddVRChemicalCommand => new DelegateCommand(() =>
        {
            // A fresh Guid gives each added row its own ProductId, so added chemicals stay
            // distinguishable even while they share the default name.
            var newItem = new VRExpenseItem
            {
                ProductCategory = "Chemical",
                ProductId = Guid.NewGuid(),
                ProductName = "New Chemical",
                PricePerUnit = 0,
                Unit = "gallons",
                CanDelete = true
            };
            
            // The delete action captures this row, detaches the handler before removing it so the
            // removed row no longer raises DataChanged, then reports the removal as a change.
            newItem.DeleteCommand = new DelegateCommand(() =>
            {
                newItem.PropertyChanged -= OnItemPropertyChanged;
                VRChemicalExpenses.Remove(newItem);
                DataChanged?.Invoke();
            });
            
            newItem.PropertyChanged += OnItemPropertyChanged;
            VRChemicalExpenses.Add(newItem);
            // Adding a row counts as a change even though its values are still the defaults of
            // price 0 and unit gallons.
            DataChanged?.Invoke();
        });

        /// <summary>
        /// Initializes the view model with farm and crop year data
        /// </summary>
        /// <param name="farm">Farm desktop instance</param>
        /// <param name="cropYear">Crop year to load planting data from</param>
        /// <param name="savedItems">Optional: saved variable rate expense items to pre-populate prices from</param>
        public void Load(Farm_Desktop farm, int cropYear, List<YppVariableRateExpenseItem> savedItems = null)
        {
            _farm = farm;
            _cropYear = cropYear;
            _savedItems = savedItems;
            // The rebuild does not raise DataChanged, so loading alone never reports a change.
            LoadBlendsForYear();
        }

        /// <summary>
        /// Called when crop year changes. Reloads crop-year-dependent grids.
        /// </summary>
        public void OnCropYearChanged(int cropYear, List<YppVariableRateExpenseItem> savedItems = null)
        {
            // The farm from Load is kept; only the year and the saved rows are replaced before the
            // rebuild.
            _cropYear = cropYear;
            _savedItems = savedItems;
            LoadBlendsForYear();
        }

        /// <summary>
        /// Loads blends from fertility plans for the selected crop year
        /// </summary>
        private void LoadBlendsForYear()
        {
            // Clean up existing handlers
            foreach (var item in VRBlendExpenses)
            {
                // Clear removes rows without detaching their handlers, so each old row is
                // unsubscribed first to keep edits on discarded rows from raising DataChanged.
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            VRBlendExpenses.Clear();

            // Without a farm nothing can be read; returning here also skips the seed and chemical
            // reloads that follow.
            if (_farm == null) return;

            // Get fertility plans for this crop year
            var fertilityPlans = Farm_Manager.FertilityPlans(_farm)
                .Where(fp => fp.CropYear == _cropYear)
                .ToList();

            // Get distinct blend IDs and fertilizer IDs from fertility plan blends
            var blendIdsSet = new HashSet<Guid>();
            // Sets drop duplicates, so a blend or fertilizer used by several of the year's plans
            // yields one row; Guid.Empty references are ignored.
            var fertilizerIdsSet = new HashSet<Guid>();
            
            foreach (var fp in fertilityPlans)
            {
                var planBlends = FertilityPlan_Manager.FertilityPlanBlends(fp);
                foreach (var blend in planBlends)
                {
                    if (blend.BlendID != Guid.Empty)
                        blendIdsSet.Add(blend.BlendID);
                    if (blend.FertilizerID != Guid.Empty)
                        fertilizerIdsSet.Add(blend.FertilizerID);
                }
            }

            // Get saved prices for fertilizers and blends
            var savedPrices = _savedItems?.Where(s => s.ProductCategory == "Fertilizer").ToList() ?? new List<YppVariableRateExpenseItem>();

            // Load blends
            foreach (var blendId in blendIdsSet)
            {
                // Each blend is read by id, and blends missing from the database or marked deleted
                // get no row, so their saved prices are not written on the next save.
                var blend = new Blend(_farm.DBInfo, blendId);
                if (blend.ExistsInDatabase && blend.Deleted == false)
                {
                    var blendItem = new VRExpenseItem
                    {
                        ProductCategory = "Fertilizer",
                        ProductId = blendId,
                        ProductName = blend.Description,
                        PricePerUnit = 0,
                        Unit = "lbs",
                        CanDelete = false
                    };
                    
                    // Pre-populate with saved price if available
                    var savedPrice = savedPrices.FirstOrDefault(s => s.ProductId == blendId || s.ProductName == blend.Description);
                    // A saved Fertilizer row matches by ProductId or by name, and the first match
                    // in saved order wins; for example, a saved row with another id but the same
                    // description still supplies its price. An empty saved unit falls back to lbs.
                    if (savedPrice != null)
                    {
                        blendItem.PricePerUnit = savedPrice.Price;
                        blendItem.Unit = !string.IsNullOrEmpty(savedPrice.Unit) ? savedPrice.Unit : "lbs";
                    }
                    
                    blendItem.PropertyChanged += OnItemPropertyChanged;
                    VRBlendExpenses.Add(blendItem);
                }
            }

            // Load fertilizers
            foreach (var fertilizerId in fertilizerIdsSet)
            {
                // Single fertilizers follow the same rules as blends, are matched by
                // FertilizerName, and are added to the same grid after the blends.
                var fertilizer = new Fertilizer(_farm.DBInfo, fertilizerId);
                if (fertilizer.ExistsInDatabase && fertilizer.Deleted == false)
                {
                    var fertItem = new VRExpenseItem
                    {
                        ProductCategory = "Fertilizer",
                        ProductId = fertilizerId,
                        ProductName = fertilizer.FertilizerName,
                        PricePerUnit = 0,
                        Unit = "lbs",
                        CanDelete = false
                    };
                    
                    // Pre-populate with saved price if available
                    var savedPrice = savedPrices.FirstOrDefault(s => s.ProductId == fertilizerId || s.ProductName == fertilizer.FertilizerName);
                    if (savedPrice != null)
                    {
                        fertItem.PricePerUnit = savedPrice.Price;
                        fertItem.Unit = !string.IsNullOrEmpty(savedPrice.Unit) ? savedPrice.Unit : "lbs";
                    }
                    
                    fertItem.PropertyChanged += OnItemPropertyChanged;
                    VRBlendExpenses.Add(fertItem);
                }
            }

            // Load seed data
            LoadSeedData();
            
            // Load chemical data from saved items
            LoadChemicalData();
        }

        /// <summary>
        /// Loads seed data from crop plantings for the selected crop year
        /// </summary>
        private void LoadSeedData()
        {
            // Clean up existing handlers
            foreach (var item in VRSeedExpenses)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            VRSeedExpenses.Clear();

            if (_farm == null) return;

            // Get crop plantings for this year
            var cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(_farm, _cropYear);
            
            // Get saved prices for seeds
            var savedPrices = _savedItems?.Where(s => s.ProductCategory == "Seed").ToList() ?? new List<YppVariableRateExpenseItem>();
            
            // Create a dictionary to track unique crops and their variety IDs
            var cropVarietyMap = new Dictionary<string, Guid>();

            foreach (var cropPlanting in cropPlantings)
            {
                // Rows are keyed by this text, so two plantings with the same text share one row
                // and the first one seen sets its ProductId; blank text is skipped.
                var cropVarietyName = cropPlanting.CropsAndVarietiesPlantedString();
                
                if (!string.IsNullOrWhiteSpace(cropVarietyName) && !cropVarietyMap.ContainsKey(cropVarietyName))
                {
                    // Get the first variety's ID
                    var firstVariety = CropPlantingManager.Varieties(cropPlanting).FirstOrDefault();
                    // A planting with no varieties gives Guid.Empty as the row's ProductId.
                    var varietyId = firstVariety?.CropVarietyID ?? Guid.Empty;
                    
                    cropVarietyMap[cropVarietyName] = varietyId;
                }
            }

            // Create list from collected data
            foreach (var crop in cropVarietyMap.OrderBy(c => c.Key))
            {
                var seedItem = new VRExpenseItem
                {
                    ProductCategory = "Seed",
                    ProductId = crop.Value,
                    ProductName = crop.Key,
                    PricePerUnit = 0,
                    Unit = "lbs",
                    CanDelete = false
                };
                
                // Pre-populate with saved price if available
                var savedPrice = savedPrices.FirstOrDefault(s => s.ProductId != Guid.Empty && s.ProductId == crop.Value || s.ProductName == crop.Key);
                // Because && binds tighter than ||, a saved row matches when its ProductId is
                // non-empty and equal, or when its name equals the text; a row saved with
                // Guid.Empty can only match by name.
                if (savedPrice != null)
                {
                    seedItem.PricePerUnit = savedPrice.Price;
                    seedItem.Unit = !string.IsNullOrEmpty(savedPrice.Unit) ? savedPrice.Unit : "lbs";
                }
                
                seedItem.PropertyChanged += OnItemPropertyChanged;
                VRSeedExpenses.Add(seedItem);
            }
        }

        /// <summary>
        /// Loads chemical data from saved items only
        /// </summary>
        private void LoadChemicalData()
        {
            // Clean up existing handlers
            foreach (var item in VRChemicalExpenses)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            VRChemicalExpenses.Clear();

            // Load only saved chemicals
            var savedChemicals = _savedItems?.Where(s => s.ProductCategory == "Chemical").ToList() ?? new List<YppVariableRateExpenseItem>();
            // Chemicals have no farm source: every saved Chemical row becomes a deletable row that
            // keeps its saved id, name and price, with gallons used when the unit is empty.
            foreach (var savedItem in savedChemicals)
            {
                var chemItem = new VRExpenseItem
                {
                    ProductCategory = "Chemical",
                    ProductId = savedItem.ProductId,
                    ProductName = savedItem.ProductName,
                    PricePerUnit = savedItem.Price,
                    Unit = !string.IsNullOrEmpty(savedItem.Unit) ? savedItem.Unit : "gallons",
                    CanDelete = true
                };
                // Same delete behaviour as rows added through AddVRChemicalCommand.
                chemItem.DeleteCommand = new DelegateCommand(() =>
                {
                    chemItem.PropertyChanged -= OnItemPropertyChanged;
                    VRChemicalExpenses.Remove(chemItem);
                    DataChanged?.Invoke();
                });
                chemItem.PropertyChanged += OnItemPropertyChanged;
                VRChemicalExpenses.Add(chemItem);
            }
        }

        /// <summary>
        /// Handler for when item properties change (PricePerUnit, Unit, or ProductName)
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only price, unit and name edits are reported; any other property notification from a
            // row is ignored.
            if (e.PropertyName == nameof(VRExpenseItem.PricePerUnit) || 
                e.PropertyName == nameof(VRExpenseItem.Unit) ||
                e.PropertyName == nameof(VRExpenseItem.ProductName))
            {
                DataChanged?.Invoke();
            }
        }

        /// <summary>
        /// Gets the variable rate expenses data for saving
        /// </summary>
        public List<YppVariableRateExpenseItem> GetVariableRateExpensesData()
        {
            // Flattens the grids in the order fertilizer, seed, chemical, taking each category
            // from the grid a row sits in rather than from the row; empty grids give an empty
            // list.
            var items = new List<YppVariableRateExpenseItem>();
            
            foreach (var expense in VRBlendExpenses)
            {
                items.Add(new YppVariableRateExpenseItem
                {
                    ProductCategory = "Fertilizer",
                    ProductId = expense.ProductId,
                    ProductName = expense.ProductName,
                    Price = expense.PricePerUnit,
                    Unit = expense.Unit
                });
            }
            
            foreach (var expense in VRSeedExpenses)
            {
                items.Add(new YppVariableRateExpenseItem
                {
                    ProductCategory = "Seed",
                    ProductId = expense.ProductId,
                    ProductName = expense.ProductName,
                    Price = expense.PricePerUnit,
                    Unit = expense.Unit
                });
            }
            
            foreach (var expense in VRChemicalExpenses)
            {
                items.Add(new YppVariableRateExpenseItem
                {
                    ProductCategory = "Chemical",
                    ProductId = expense.ProductId,
                    ProductName = expense.ProductName,
                    Price = expense.PricePerUnit,
                    Unit = expense.Unit
                });
            }
            
            return items;
        }

        public override void Dispose()
        {
            // Unsubscribe from PropertyChanged for all items
            foreach (var item in VRBlendExpenses)
            {
                // Handlers are detached before the lists are cleared, as in the reload methods.
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            foreach (var item in VRSeedExpenses)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            foreach (var item in VRChemicalExpenses)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            
            ViewModelBase_Manager.ClearBindingList(VRBlendExpenses);
            ViewModelBase_Manager.ClearBindingList(VRSeedExpenses);
            ViewModelBase_Manager.ClearBindingList(VRChemicalExpenses);
            
            base.Dispose();
        }
    }
}
