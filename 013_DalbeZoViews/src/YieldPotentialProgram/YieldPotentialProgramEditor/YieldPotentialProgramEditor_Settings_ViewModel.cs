/*
 * Builds, restores and saves the links between each prescription layer of a crop planting and a
 * variable-rate expense price. It also holds print options and the section's expand states.
 * SetCropPlanting rebuilds the groups. It loads price options from the farm and crop-year rates
 * record and caches that record. It then makes one group per prescription that has V1 data, with
 * one layer per valid product, and restores saved product IDs by layer position. Groups and layers
 * are subscribed so that a change to IsSelected or Price writes every group back into the rates
 * record. The _suppressSave flag blocks those writes while groups are rebuilt or prices are
 * auto-filled.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsServerDB;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor.Models;
using PriceOption = DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor.Models.PriceOption;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor
{
    /// <summary>
    /// Settings section view model for the YPP Editor.
    /// Contains print settings and prescription price configuration.
    /// </summary>
    [SRDITransient]
    public class YieldPotentialProgramEditor_Settings_ViewModel : YieldPotentialProgramEditorSection
    {
        /// <summary>
        /// Connection info for loading the rates record and looking up fertilizer and blend names.
        /// </summary>
        private DBInfo _dbinfo;
        private CropRecordsPCL.Models.ICropPlanting? _cropPlanting;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
        private readonly RelayCommand_Factory _relayCommandFactory;
        private readonly IVariableRatePrescription_Manager _prescriptionManager;
        /// <summary>
        /// Cached by LoadVRExpensePriceOptions and reused by every save; while null, saves do
        /// nothing.
        /// </summary>
        private YppIncomeExpenseRates? _ratesRecord;
        /// <summary>
        /// Starts empty, so auto-matching yields NoMatch until a crop planting has been loaded.
        /// </summary>
        private List<PriceOption> _allPriceOptions = [];
        /// <summary>
        /// While true, SavePrescriptionPriceSelections returns at once, so bulk changes do not each
        /// trigger a database write.
        /// </summary>
        private bool _suppressSave;
        private bool _isExpanded;
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType() => typeof(YieldPotentialProgramEditor_View);

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(nameof(IsExpanded));
            }
        }

        private string _fileNameSaveSuffix = "";
        public string FileNameSaveSuffix
        {
            get => _fileNameSaveSuffix;
            set
            {
                _fileNameSaveSuffix = value;
                RaisePropertyChanged(nameof(FileNameSaveSuffix));
            }
        }

        private bool _saveNutrientGrids = true;
        public bool SaveNutrientGrids
        {
            get => _saveNutrientGrids;
            set
            {
                _saveNutrientGrids = value;
                RaisePropertyChanged(nameof(SaveNutrientGrids));
            }
        }

        private bool _saveYieldGrids = true;
        public bool SaveYieldGrids
        {
            get => _saveYieldGrids;
            set
            {
                _saveYieldGrids = value;
                RaisePropertyChanged(nameof(SaveYieldGrids));
            }
        }

        /// <summary>Prescription config groups for the Settings section.</summary>
        public ObservableCollection<PrescriptionConfigGroup> PrescriptionConfigGroups { get; } = new();

        public YieldPotentialProgramEditor_Settings_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ILogger<YieldPotentialProgramEditor_ViewModel> logger,
            RelayCommand_Factory relayCommandFactory,
            IVariableRatePrescription_Manager prescriptionManager,
            IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            App = app;
            _dbinfo = clientDeviceUser.dbinfo;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;
            _prescriptionManager = prescriptionManager;
        }

        /// <summary>
        /// Call this before the groups are used; each call discards the current groups and builds
        /// new ones for the given planting.
        /// </summary>
        public void SetCropPlanting(CropRecordsPCL.Models.ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadPrescriptionConfigGroups();
        }

        /// <summary>
        /// Command to toggle section expanded state.
        /// </summary>
        public System.Windows.Input.ICommand ToggleSectionExpandedCommand =>
            new DelegateCommand(() => IsExpanded = !IsExpanded);

        private bool _isPrescriptionConfigExpanded;

        /// <summary>
        /// Whether the Prescription Config sub-tab is expanded.
        /// </summary>
        public bool IsPrescriptionConfigExpanded
        {
            get => _isPrescriptionConfigExpanded;
            set
            {
                _isPrescriptionConfigExpanded = value;
                RaisePropertyChanged(nameof(IsPrescriptionConfigExpanded));
            }
        }

        /// <summary>
        /// Command to toggle prescription config expanded state.
        /// </summary>
        public System.Windows.Input.ICommand TogglePrescriptionConfigExpandedCommand =>
            new DelegateCommand(() => IsPrescriptionConfigExpanded = !IsPrescriptionConfigExpanded);

        /// <summary>
        /// Command to auto-populate all layer prices using name/ID matching.
        /// </summary>
        public System.Windows.Input.ICommand AutoPopulatePricesCommand =>
            new DelegateCommand(() =>
            {
                // Setting layer.Price would otherwise save once per layer through the change
                // handler; finally clears the flag even if matching throws, and one save follows.
                _suppressSave = true;
                try
                {
                    foreach (var group in PrescriptionConfigGroups)
                    {
                        foreach (var layer in group.Layers)
                        {
                            var (bestMatch, matchType) = FindBestPriceMatch(layer);
                            // MatchType is updated even when nothing matches, but Price is only
                            // overwritten on a match, so an earlier choice survives a failed
                            // match.
                            layer.MatchType = matchType;
                            if (bestMatch != null)
                            {
                                layer.Price = bestMatch.DisplayText;
                            }
                        }
                    }
                }
                finally
                {
                    _suppressSave = false;
                }
                SavePrescriptionPriceSelections();
            });

        /// <summary>
        /// Persists the current prescription config (group selection and layer price) to the database.
        /// </summary>
        private void SavePrescriptionPriceSelections()
        {
            // Checked first, so calls made during a rebuild or an auto-fill write nothing.
            if (_suppressSave) return;
            try
            {
                if (_ratesRecord == null || _cropPlanting == null) return;
                // Reload pulls the stored data before it is changed; the existing dictionary is
                // reused, so entries for prescriptions not shown here are kept.
                _ratesRecord.Reload();
                var ratesData = _ratesRecord.GetRatesData();
                var selections = ratesData.PrescriptionPriceSelections ?? new Dictionary<Guid, YppPrescriptionPriceSelection>();

                foreach (var group in PrescriptionConfigGroups)
                {
                    var selection = new YppPrescriptionPriceSelection
                    {
                        PriceAssociationActive = group.IsSelected
                    };
                    // Ordering by LayerIndex makes position n of LayerExpenseProductIds match the
                    // index that LoadPrescriptionConfigGroups reads back.
                    foreach (var layer in group.Layers.OrderBy(l => l.LayerIndex))
                    {
                        // Price holds display text, so it is mapped back to the first option with
                        // equal text. For example, prices "Urea $450.00/ton" and "" save as
                        // [Urea's ProductId, Guid.Empty].
                        var matchedPrice = _allPriceOptions.FirstOrDefault(o => o.DisplayText == layer.Price);
                        selection.LayerExpenseProductIds.Add(matchedPrice?.ProductId ?? Guid.Empty);
                    }
                    // Replaces the whole entry for this prescription, including its active flag.
                    selections[group.VariableRatePrescriptionID] = selection;
                }

                ratesData.PrescriptionPriceSelections = selections;
                _ratesRecord.SetRatesData(ratesData);
                _ratesRecord.Save();
            }
            catch (Exception)
            {
            }
        }

        private void OnPrescriptionConfigPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only these two properties cause a save; changes such as MatchType, which auto-fill
            // sets, do not.
            if (e.PropertyName == nameof(PrescriptionConfigGroup.IsSelected) ||
                e.PropertyName == nameof(PrescriptionConfigLayer.Price))
            {
                SavePrescriptionPriceSelections();
            }
        }

        /// <summary>
        /// Tries the fertilizer ID, then the blend ID, then a case-insensitive exact name, then a
        /// name contained in either direction. In each step the first option in list order wins.
        /// For example, the product "Urea 46-0-0" matches the option named "Urea" as a NameMatch.
        /// </summary>
        private (PriceOption? bestMatch, PriceMatchType matchType) FindBestPriceMatch(PrescriptionConfigLayer layer)
        {
            if (_allPriceOptions.Count == 0) return (null, PriceMatchType.NoMatch);

            // Step 1: Try to match by Fertilizer ID
            if (layer.FertilizerID != Guid.Empty)
            {
                var fertilizerMatch = _allPriceOptions.FirstOrDefault(o =>
                    o.ProductId == layer.FertilizerID);
                if (fertilizerMatch != null)
                {
                    return (fertilizerMatch, PriceMatchType.IdMatch);
                }
            }

            // Step 2: Try to match by Blend ID
            if (layer.BlendID != Guid.Empty)
            {
                var blendMatch = _allPriceOptions.FirstOrDefault(o =>
                    o.ProductId == layer.BlendID);
                if (blendMatch != null)
                {
                    return (blendMatch, PriceMatchType.IdMatch);
                }
            }

            // Step 3: Fall back to product name matching
            var productName = layer.Product;
            // "N/A" is the fallback from GetOperationProductName, so layers whose name lookup
            // failed are not name-matched.
            if (string.IsNullOrEmpty(productName) || productName == "N/A")
            {
                return (null, PriceMatchType.NoMatch);
            }

            // Exact match
            var exactMatch = _allPriceOptions.FirstOrDefault(o =>
                string.Equals(o.ProductName, productName, StringComparison.OrdinalIgnoreCase));
            if (exactMatch != null)
            {
                return (exactMatch, PriceMatchType.NameMatch);
            }

            // Contains match
            var containsMatch = _allPriceOptions.FirstOrDefault(o =>
                o.ProductName.Contains(productName, StringComparison.OrdinalIgnoreCase) ||
                productName.Contains(o.ProductName, StringComparison.OrdinalIgnoreCase));
            if (containsMatch != null)
            {
                return (containsMatch, PriceMatchType.NameMatch);
            }

            return (null, PriceMatchType.NoMatch);
        }

        /// <summary>
        /// Detaches the handlers from the current groups and layers so that objects being dropped
        /// no longer trigger saves.
        /// </summary>
        private void UnsubscribeFromConfigChanges()
        {
            foreach (var group in PrescriptionConfigGroups)
            {
                group.PropertyChanged -= OnPrescriptionConfigPropertyChanged;
                foreach (var layer in group.Layers)
                {
                    layer.PropertyChanged -= OnPrescriptionConfigPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Loads prescription data for all prescriptions applied to this crop and populates PrescriptionConfigGroups.
        /// </summary>
        private void LoadPrescriptionConfigGroups()
        {
            // Unsubscribing must come before Clear, because after Clear the old groups can no
            // longer be reached.
            UnsubscribeFromConfigChanges();
            PrescriptionConfigGroups.Clear();

            // With no planting the section stays empty.
            if (_cropPlanting == null) return;

            _suppressSave = true;
            try
            {
                // This must run first: it sets _ratesRecord, which the next line reads the saved
                // selections from.
                _allPriceOptions = LoadVRExpensePriceOptions();
                var priceSelections = _ratesRecord?.GetRatesData().PrescriptionPriceSelections
                    ?? new Dictionary<Guid, YppPrescriptionPriceSelection>();

                var prescriptions = _cropPlanting.IVariableRatePrescriptions();
                // Returning inside the try still runs finally, so _suppressSave is reset.
                if (prescriptions == null) return;

                foreach (var rx in prescriptions)
                {
                    // Skip NonSpatialData prescriptions
                    if (_prescriptionManager.GetPrescriptionData(rx) is not VariableRatePrescription_Data_V1 rxData)
                        continue;

                    var rxId = rx.VariableRatePrescriptionID;
                    // A prescription with no saved entry leaves savedSelection null, so its group
                    // starts selected.
                    priceSelections.TryGetValue(rxId, out var savedSelection);

                    var group = new PrescriptionConfigGroup
                    {
                        RxDate = rx.PrescriptionDate.ToLocalTime().ToString("MMMM d, yyyy"),
                        IsSelected = savedSelection?.PriceAssociationActive ?? true,
                        VariableRatePrescriptionID = rxId
                    };

                    // layerIndex counts only valid products while i counts all of them. Products
                    // [invalid, A, B] give labels "Layer 2" and "Layer 3" with indexes 0 and 1.
                    int layerIndex = 0;
                    for (int i = 0; i < rxData.Products.Length; i++)
                    {
                        var product = rxData.Products[i];
                        if (!product.IsValidLayer()) continue;

                        var productName = GetOperationProductName(product);

                        // Create ListCollectionView with grouped price options
                        var optionsView = new ListCollectionView(_allPriceOptions);
                        // Each layer gets its own view over the shared list, so WPF current-item
                        // tracking in one layer's options does not move another's; options are
                        // grouped by Category.
                        optionsView.GroupDescriptions.Add(new PropertyGroupDescription("Category"));

                        // Restore saved selection, fall back to empty (prompted for selection)
                        string matchedPrice = "";
                        // If the saved list is shorter than the current number of valid layers,
                        // the extra layers start with an empty price.
                        if (savedSelection != null && layerIndex < savedSelection.LayerExpenseProductIds.Count)
                        {
                            var savedProductId = savedSelection.LayerExpenseProductIds[layerIndex];
                            // Guid.Empty marks a layer saved with no price chosen.
                            if (savedProductId != Guid.Empty)
                            {
                                // A saved product no longer among the rate options leaves the
                                // price empty.
                                var matchedOption = _allPriceOptions.FirstOrDefault(o => o.ProductId == savedProductId);
                                if (matchedOption != null)
                                    matchedPrice = matchedOption.DisplayText;
                            }
                        }

                        var layer = new PrescriptionConfigLayer
                        {
                            Layer = $"Layer {i + 1}",
                            TankOperation = product.TankOperation,
                            Product = productName,
                            LayerName = product.ProductName,
                            Price = matchedPrice,
                            LayerIndex = layerIndex,
                            FertilizerID = product.FertilizerID,
                            BlendID = product.BlendID,
                            PriceOptions = optionsView
                        };
                        // Subscribed only after the initial values are set, so building the layer
                        // raises nothing that reaches the save handler.
                        layer.PropertyChanged += OnPrescriptionConfigPropertyChanged;
                        group.Layers.Add(layer);
                        layerIndex++;
                    }

                    // Only add this entry if it has at least one meaningful layer
                    if (group.Layers.Count > 0)
                    {
                        group.PropertyChanged += OnPrescriptionConfigPropertyChanged;
                        PrescriptionConfigGroups.Add(group);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the rebuild; groups added before it stay in the collection.
                _logger?.LogError(ex, "Error loading prescription configuration");
            }
            finally
            {
                _suppressSave = false;
            }
        }

        /// <summary>
        /// Loads all VR expense rates for the current farm and crop year as PriceOption objects.
        /// This includes Fertilizers, Seed, Chemicals, and any other variable rate expense items.
        /// </summary>
        private List<PriceOption> LoadVRExpensePriceOptions()
        {
            var options = new List<PriceOption>();
            try
            {
                // The null-forgiving operators rely on LoadPrescriptionConfigGroups having checked
                // _cropPlanting before calling this method.
                var ratesRecord = YppIncomeExpenseRates.LoadByFarmAndCropYear(
                    _dbinfo,
                    _cropPlanting!.FarmID,
                    _cropPlanting!.CropYear);
                // Cached before the data is read, so later saves write to this record.
                _ratesRecord = ratesRecord;
                var ratesData = ratesRecord.GetRatesData();
                var vrItems = ratesData.VariableRateExpenses;

                foreach (var item in vrItems)
                {
                    // Skips unnamed items, which cannot be shown or matched by name.
                    if (string.IsNullOrEmpty(item.ProductName)) continue;

                    var unitSuffix = string.IsNullOrEmpty(item.Unit) ? "" : $"/{item.Unit}";
                    // ProductName "Urea", Price 450 and Unit "ton" give "Urea $450.00/ton"; with
                    // no unit the text is "Urea $450.00".
                    var displayText = $"{item.ProductName} ${item.Price:F2}{unitSuffix}";

                    // The result is the grouping key for each layer's options view; categories not
                    // listed pass through unchanged and form their own groups.
                    var category = item.ProductCategory switch
                    {
                        "Fertilizer" => "Fertilizer",
                        "Seed" => "Seed",
                        "Chemical" => "Chemical",
                        _ => item.ProductCategory
                    };

                    options.Add(new PriceOption
                    {
                        Category = category,
                        DisplayText = displayText,
                        ProductId = item.ProductId,
                        ProductName = item.ProductName
                    });
                }
            }
            catch (Exception)
            {
            }
            // Returns the options built before any failure; this is an empty list if the rates
            // record could not be read.
            return options;
        }

        /// <summary>
        /// Gets operation-appropriate product name via DB lookup.
        /// </summary>
        private string GetOperationProductName(CropRecordsPCL.Models.VRMRProduct product)
        {
            // A fertilizer ID is tried before a blend ID; if a lookup throws, the next source is
            // tried, ending in "N/A".
            if (product.FertilizerID != Guid.Empty)
            {
                try { return new CropRecordsClientDB.Fertilizer(_dbinfo, product.FertilizerID).FertilizerName; } catch { }
            }
            if (product.BlendID != Guid.Empty)
            {
                try
                {
                    var blend = new CropRecordsClientDB.Blend(_dbinfo, product.BlendID);
                    return blend.Description;
                }
                catch { }
            }
            return "N/A";
        }

        public override void Dispose()
        {
            try
            {
                // Detaches the config handlers before base cleanup so that groups still held by
                // bindings do not call back into a disposed view model.
                UnsubscribeFromConfigChanges();
            }
            catch (Exception)
            {
            }
            base.Dispose();
        }
    }
}
