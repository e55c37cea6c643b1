/*
 * Checks a variable-rate prescription's settings and records the outcome as alert statuses on a
 * shared data provider and on each zone. All state lives in the provider: it supplies zones,
 * products and form fields, and it receives the warning flags and ValidationAlertStatus objects
 * the checks produce. The pass/fail decisions come from VariableRatePrescriptionValidationRules.
 * Handlers such as ValidateRateChanged and ValidateAcresChanged refresh single areas as the user
 * edits, and ValidateAll reruns the checks it covers. GetExportValidationResult runs ValidateAll,
 * then reads back the stored flags to build one error/caution verdict and a multi-line message.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CropRecordsPCL.Models;


namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF.VariableRatePrescriptionValidator;

/// <summary>
/// Carrier for one alert: a message plus three separate flags. In this file, warning or lockout
/// counts as an error, and caution on its own counts as a softer notice.
/// </summary>
public class ValidationAlertStatus
{
    public string Message { get; set; }
    public bool ShowWarning { get; set; }
    public bool ShowCaution { get; set; }
    public bool ShowLockout { get; set; }
}

/// <summary>
/// Keeps no state besides the provider. Every check reads from and writes to it, so each stored
/// status is only as current as the last call that refreshed it.
/// </summary>
public class VariableRatePrescriptionWPFView_Validator
{
    private readonly IValidationDataProvider _dataProvider;
    /// <summary>
    /// Sentinel text for an unselected product or operation, treated the same as empty text.
    /// </summary>
    private const string None = "None";

    public VariableRatePrescriptionWPFView_Validator(IValidationDataProvider dataProvider)
    {
        _dataProvider = dataProvider;
    }

    private BindingList<VariableRatePrescriptionWPFView_Zone_ViewModel> Zones
    {
        get { return _dataProvider.Zones; }
    }

    /// <summary>
    /// Refreshes rates, products, operations, acres, mod names and notes. The file name and machine
    /// controller statuses are not refreshed here and keep whatever their own validators last
    /// stored.
    /// </summary>
    public void ValidateAll()
    {
        if (!_dataProvider.IsInitialized)
        {
            return;
        }

        // Validate rates
        for (int i = 1; i <= 5; i++)
        {
            // Each call also reruns ValidateProducts and ValidateOperations, so those run five
            // times per pass. Passing null is harmless because the sender is unused.
            ValidateRateChanged(null, i);
        }

        // Validate acres
        ValidateAcres();

        ValidateModNames();
        ValidateNotes();

        // The VR warnings text is checked only once the file is synced; otherwise its status is
        // left as it was.
        if (_dataProvider.IsFileSynced)
        {
            ValidateVrWarningsText();
        }
    }

    /// <summary>
    /// Handles a rate edit in one layer (1 to 5). It rechecks that layer's rates across all zones,
    /// then rechecks every product and every operation, because those rules take into account
    /// whether non-zero rates are present.
    /// </summary>
    public void ValidateRateChanged(object sender, int layerIndex)
    {
        if (!_dataProvider.IsInitialized)
        {
            return;
        }

        ValidateRates(layerIndex);
        ValidateProducts();
        ValidateOperations();
    }

    public void ValidateOperations()
    {
        // For each of the five layers, the rule is given product presence, whether any zone has a
        // non-zero rate, and operation presence. Its verdict sets the matching
        // OperationNShowWarning flag.
        for (int i = 1; i <= 5; i++)
        {
            bool productPresent = !ProductIsMissing(i);
            bool hasNonZeroRates = Zones.Any(z => !LayerIsZeroOrEmpty(z, i));
            bool operationPresent = !OperationIsMissing(i);

            bool isValid = VariableRatePrescriptionValidationRules.ValidateOperationRequired(
                productPresent, hasNonZeroRates, operationPresent);

            ToggleOperationWarning(!isValid, i);
        }
    }

    public void ValidateProducts()
    {
        if (!_dataProvider.IsInitialized)
        {
            return;
        }

        // Only the first five products are checked, but the full name list, including any names
        // beyond five, goes to the rule together with the current index.
        CropRecordsPCL.Models.VRMRProduct[] products = _dataProvider.Products;
        var productNames = products.Select(p => p.ProductName).ToList();

        for (int index = 0; index < products.Length && index < 5; index++)
        {
            bool hasNonZeroRates = Zones.Any(z => !LayerIsZeroOrEmpty(z, index + 1));

            (bool isValid, string? errorMessage) = VariableRatePrescriptionValidationRules.ValidateProductLayer(
                products[index].ProductName,
                products[index].TankOperation,
                products[index].FertilizerID,
                products[index].BlendID,
                productNames,
                index,
                hasNonZeroRates);

            // Product alerts never raise caution or lockout. The rule's message is stored even
            // when the product is valid.
            ToggleProductWarning(!isValid, false, index + 1, errorMessage);
        }

        // Slots with no product get a cleared status so stale warnings disappear. For example,
        // with three products, slots 4 and 5 are cleared.
        for (int index = products.Length; index < 5; index++)
        {
            ToggleProductWarning(false, false, index + 1, String.Empty);
        }
    }

    /// <summary>
    /// Takes a 1-based layer index. An index outside 1 to the product count counts as missing, and
    /// so does empty text or the None sentinel.
    /// </summary>
    public bool OperationIsMissing(int operationIndex)
    {
        CropRecordsPCL.Models.VRMRProduct[] products = _dataProvider.Products;

        if (operationIndex < 1 || operationIndex > products.Length)
        {
            return true;
        }


        string? op = products[operationIndex - 1].TankOperation;
        return String.IsNullOrEmpty(op) || op == None;
    }

    /// <summary>
    /// Applies the same 1-based rule as OperationIsMissing, but to the product name.
    /// </summary>
    public bool ProductIsMissing(int index)
    {
        CropRecordsPCL.Models.VRMRProduct[] products = _dataProvider.Products;

        if (index < 1 || index > products.Length)
            return true;

        string? name = products[index - 1].ProductName;
        return String.IsNullOrEmpty(name) || name == None;
    }

    /// <summary>
    /// This is a text test, not a numeric one. Only null, empty or exactly "0" count as zero, so
    /// "0.0" counts as a rate here even though ParseLayerValue turns it into 0. An index outside 1
    /// to 5 counts as empty.
    /// </summary>
    public bool LayerIsZeroOrEmpty(VariableRatePrescriptionWPFView_Zone_ViewModel zone, int layerIndex)
    {
        switch (layerIndex)
        {
            case 1:
                return String.IsNullOrEmpty(zone.Layer1) || zone.Layer1 == "0";
            case 2:
                return String.IsNullOrEmpty(zone.Layer2) || zone.Layer2 == "0";
            case 3:
                return String.IsNullOrEmpty(zone.Layer3) || zone.Layer3 == "0";
            case 4:
                return String.IsNullOrEmpty(zone.Layer4) || zone.Layer4 == "0";
            case 5:
                return String.IsNullOrEmpty(zone.Layer5) || zone.Layer5 == "0";
            default:
                return true;
        }
    }

    /// <summary>
    /// Sets the provider's warning flag for layers 1 to 5; any other index is ignored.
    /// </summary>
    public void ToggleOperationWarning(bool showWarning, int index)
    {
        switch (index)
        {
            case 1:
                _dataProvider.Operation1ShowWarning = showWarning;
                break;
            case 2:
                _dataProvider.Operation2ShowWarning = showWarning;
                break;
            case 3:
                _dataProvider.Operation3ShowWarning = showWarning;
                break;
            case 4:
                _dataProvider.Operation4ShowWarning = showWarning;
                break;
            case 5:
                _dataProvider.Operation5ShowWarning = showWarning;
                break;
        }
    }

    /// <summary>
    /// Toggles product warning for a specific layer.
    /// </summary>
    private void ToggleProductWarning(bool showWarning, bool showCaution, int index, string errorMessage)
    {
        // A new status object replaces the old one instead of changing it. Lockout is never set
        // for products, and an index outside 1 to 5 discards the status.
        ValidationAlertStatus status = UpdateAlertStatus(errorMessage,
            showWarning: showWarning,
            showCaution: showCaution,
            showLockout: false);

        switch (index)
        {
            case 1:
                _dataProvider.Product1AlertStatus = status;
                break;
            case 2:
                _dataProvider.Product2AlertStatus = status;
                break;
            case 3:
                _dataProvider.Product3AlertStatus = status;
                break;
            case 4:
                _dataProvider.Product4AlertStatus = status;
                break;
            case 5:
                _dataProvider.Product5AlertStatus = status;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads the stored product statuses only, so the result reflects the last ValidateProducts
    /// run.
    /// </summary>
    private bool ProductsHaveErrors()
    {
        return _dataProvider.Product1AlertStatus.ShowWarning ||
               _dataProvider.Product2AlertStatus.ShowWarning ||
               _dataProvider.Product3AlertStatus.ShowWarning ||
               _dataProvider.Product4AlertStatus.ShowWarning ||
               _dataProvider.Product5AlertStatus.ShowWarning;
    }

    /// <summary>
    /// Returns true if a layer has errors (warning or lockout).
    /// </summary>
    private bool LayerHasErrors(ValidationAlertStatus status)
    {
        return status.ShowWarning || status.ShowLockout;
    }

    /// <summary>
    /// Returns true if a layer has only caution.
    /// </summary>
    private bool LayerOnlyHasCaution(ValidationAlertStatus status)
    {
        return status.ShowCaution && !status.ShowWarning && !status.ShowLockout;
    }

    /// <summary>
    /// Runs ValidateAll first so the flags it reads are fresh, then ORs them into one verdict. If
    /// the provider is not initialized, ValidateAll returns early and the flags are read as they
    /// already stand.
    /// </summary>
    public ExportValidationResult GetExportValidationResult()
    {
        ValidateAll();

        bool hasOperationErrors = _dataProvider.Operation1ShowWarning ||
                                   _dataProvider.Operation2ShowWarning ||
                                   _dataProvider.Operation3ShowWarning ||
                                   _dataProvider.Operation4ShowWarning ||
                                   _dataProvider.Operation5ShowWarning;

        bool hasProductErrors = ProductsHaveErrors();

        bool hasRateErrors = false;
        bool hasRateCaution = false;
        bool hasAcreErrors = false;

        // Check layer errors and caution across all zones
        foreach (var zone in Zones)
        {
            // A single zone with any layer in warning or lockout is enough to flag rate errors for
            // the whole prescription.
            if (LayerHasErrors(zone.Layer1AlertStatus) ||
                LayerHasErrors(zone.Layer2AlertStatus) ||
                LayerHasErrors(zone.Layer3AlertStatus) ||
                LayerHasErrors(zone.Layer4AlertStatus) ||
                LayerHasErrors(zone.Layer5AlertStatus))
            {
                hasRateErrors = true;
            }

            // Caution counts only on a layer with no warning or lockout. For example, a layer with
            // both caution and warning adds to the errors but not to HasCaution.
            if (LayerOnlyHasCaution(zone.Layer1AlertStatus) ||
                LayerOnlyHasCaution(zone.Layer2AlertStatus) ||
                LayerOnlyHasCaution(zone.Layer3AlertStatus) ||
                LayerOnlyHasCaution(zone.Layer4AlertStatus) ||
                LayerOnlyHasCaution(zone.Layer5AlertStatus))
            {
                hasRateCaution = true;
            }

            if (zone.AcresAlertStatus.ShowWarning)
            {
                hasAcreErrors = true;
            }
        }

        // A map size error is reported only while the provider flags the default acres/map error
        // and no expected zone acres are loaded.
        bool hasMapSizeError = _dataProvider.DefaultAcresAndMapError && _dataProvider.ExpectedZoneAcres == null;

        // Adds one line per failed area in a fixed order. TrimEnd later drops the final newline,
        // so the message has no trailing blank line.
        var warningMessageBuilder = new System.Text.StringBuilder();
        if (hasMapSizeError)
        {
            warningMessageBuilder.AppendLine(
                "Map Configuration - " + _dataProvider.DefaultAcresAndMapErrorMessage);
        }

        if (hasAcreErrors)
        {
            warningMessageBuilder.AppendLine("Acres Configuration - Zone acres do not match selected SWAT MAP");
        }

        if (hasOperationErrors)
        {
            warningMessageBuilder.AppendLine("Operation Configuration - Please check for missing operations");
        }

        if (hasProductErrors)
        {
            warningMessageBuilder.AppendLine("Product Configuration - Please check for duplicate product names or missing layer names");
        }

        if (hasRateErrors)
        {
            warningMessageBuilder.AppendLine("Rate Configuration - Please check for missing rates");
        }

        if (_dataProvider.PrescriptionFileNameAlertStatus.ShowWarning)
        {
            warningMessageBuilder.AppendLine("Prescription Name - Please check for invalid characters");
        }

        if (_dataProvider.MachineControllerAlertStatus.ShowWarning)
        {
            warningMessageBuilder.AppendLine("Machine Controller - Please check for missing machine controller");
        }

        if (_dataProvider.NotesAlertStatus.ShowWarning)
        {
            warningMessageBuilder.AppendLine("Notes - Please check for missing notes");
        }

        if (_dataProvider.ModNamesAlertStatus.ShowWarning)
        {
            warningMessageBuilder.AppendLine("Modifications - Please check for missing modifications");
        }


        // Rate caution stays out of HasErrors and is reported separately as HasCaution. The VR
        // warnings status is not part of this verdict.
        bool hasErrors = hasMapSizeError || hasRateErrors || hasAcreErrors || hasOperationErrors || hasProductErrors ||
            _dataProvider.PrescriptionFileNameAlertStatus.ShowWarning ||
            _dataProvider.MachineControllerAlertStatus.ShowWarning ||
            _dataProvider.NotesAlertStatus.ShowWarning ||
            _dataProvider.ModNamesAlertStatus.ShowWarning
            ;

        return new ExportValidationResult
        {
            HasErrors = hasErrors,
            HasCaution = hasRateCaution,
            WarningMessage = warningMessageBuilder.ToString().TrimEnd()
        };
    }

    /// <summary>
    /// Parses every zone's value for the layer, then checks each zone against the list of all
    /// non-zero rates in that layer. Product and operation presence are looked up once for the
    /// whole layer.
    /// </summary>
    private void ValidateRates(int layerIndex)
    {
        // With no zones there is nothing to update, so existing statuses stay.
        if (!Zones.Any())
        {
            return;
        }

        var rates = new System.Collections.Generic.List<double>();

        foreach (var zone in Zones)
        {
            // Unparsable or empty text becomes 0, and so does any layer index outside 1 to 5.
            double rate = layerIndex switch
            {
                1 => ParseLayerValue(zone.Layer1),
                2 => ParseLayerValue(zone.Layer2),
                3 => ParseLayerValue(zone.Layer3),
                4 => ParseLayerValue(zone.Layer4),
                5 => ParseLayerValue(zone.Layer5),
                _ => 0
            };

            rates.Add(rate);
        }

        // For example, zone values "10", "", "0" and "12.5" give rates 10, 0, 0 and 12.5, and the
        // non-zero rates 10 and 12.5.
        var nonZeroRates = rates.Where(v => v != 0).ToList();

        bool operationIsPresent = !OperationIsMissing(layerIndex);
        bool productIsPresent = !ProductIsMissing(layerIndex);

        for (int zoneIndex = 0; zoneIndex < rates.Count; zoneIndex++)
        {
            // Rates were added in zone order, so zoneIndex lines up with Zones.
            var zone = Zones[zoneIndex];
            string layerStr = GetLayerString(zone, layerIndex);

            var result = VariableRatePrescriptionValidationRules.ValidateRate(
                rates[zoneIndex], layerStr, nonZeroRates, operationIsPresent, productIsPresent);

            if (result.IsCaution)
            {
                // This only ever sets ExportCaution to true; nothing in this class sets it back to
                // false.
                _dataProvider.ExportCaution = true;
            }

            // Each zone's layer status is replaced even when the value is valid, so correcting a
            // value clears its old alert.
            UpdateLayerAlertStatus(zone, layerIndex, result.Message,
                showWarning: result.IsWarning,
                showCaution: result.IsCaution,
                showLockout: false);
        }
    }

    private static string GetLayerString(VariableRatePrescriptionWPFView_Zone_ViewModel zone, int layerIndex)
    {
        return layerIndex switch
        {
            1 => zone.Layer1,
            2 => zone.Layer2,
            3 => zone.Layer3,
            4 => zone.Layer4,
            5 => zone.Layer5,
            _ => ""
        };
    }

    /// <summary>
    /// TryParse uses the current culture. Null, empty or unparsable text yields 0.
    /// </summary>
    private double ParseLayerValue(string? layerValue)
    {
        if (!Double.TryParse(layerValue, out double result))
        {
            return 0;
        }

        return result;
    }


    /// <summary>
    /// Builds a fresh status in which any flag passed as null keeps its default of false. The
    /// message is stored as given, even when it is null.
    /// </summary>
    private ValidationAlertStatus UpdateAlertStatus(string? alertMessage, bool? showWarning = null, bool? showCaution = null, bool? showLockout = null)
    {
        var status = new ValidationAlertStatus();

        if (showWarning.HasValue)
        {
            status.ShowWarning = showWarning.Value;
        }

        if (showCaution.HasValue)
        {
            status.ShowCaution = showCaution.Value;
        }

        if (showLockout.HasValue)
        {
            status.ShowLockout = showLockout.Value;
        }

        status.Message = alertMessage;

        return status;
    }

    private void UpdateLayerAlertStatus(VariableRatePrescriptionWPFView_Zone_ViewModel zone, int layerIndex, string alertMessage, bool? showWarning = null, bool? showCaution = null, bool? showLockout = null)
    {
        var status = UpdateAlertStatus(alertMessage, showWarning, showCaution, showLockout);

        switch (layerIndex)
        {
            case 1:
                zone.Layer1AlertStatus = status;
                break;
            case 2:
                zone.Layer2AlertStatus = status;
                break;
            case 3:
                zone.Layer3AlertStatus = status;
                break;
            case 4:
                zone.Layer4AlertStatus = status;
                break;
            case 5:
                zone.Layer5AlertStatus = status;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Event handler for acre edits; the sender and event args are unused.
    /// </summary>
    public void ValidateAcresChanged(object sender, EventArgs e)
    {
        if (!_dataProvider.IsInitialized)
        {
            return;
        }

        ValidateAcres();
    }

    public void ValidateAcres()
    {
        double[]? expectedAcres = _dataProvider.ExpectedZoneAcres;

        // Without expected acres, every zone's acre alert is cleared. With no zones, the loop does
        // nothing.
        if (expectedAcres == null || !Zones.Any())
        {
            foreach (var zone in Zones)
            {
                zone.AcresAlertStatus = UpdateAlertStatus(String.Empty, showWarning: false, showCaution: false, showLockout: false);
            }
            return;
        }

        // Acre text that fails to parse counts as 0 acres.
        double[] actualAcres = Zones.Select(z => double.TryParse(z.Acres, out double a) ? a : 0).ToArray();

        // The tolerance depends on the provider's area unit.
        double buffer = VariableRatePrescriptionValidationRules.GetAcresToleranceBuffer(_dataProvider.AreaUnit);

        var results = VariableRatePrescriptionValidationRules.ValidateZoneAcresPerZone(
            actualAcres, expectedAcres, buffer);

        // At most the first ten zones get a status, and each index used here is read from the
        // rule's results. Any later zone keeps its previous acre alert.
        for (int i = 0; i < Zones.Count && i < 10; i++)
        {
            var result = results[i];
            Zones[i].AcresAlertStatus = UpdateAlertStatus(result.ErrorMessage,
                showWarning: !result.IsValid, showCaution: false, showLockout: false);
        }
    }



    /// <summary>
    /// Not called by ValidateAll, so GetExportValidationResult uses the file name status left by
    /// the last direct call.
    /// </summary>
    public void ValidatePrescriptionFileName()
    {
        (bool isValid, string? errorMessage) = VariableRatePrescriptionValidationRules.ValidateFileName(
            _dataProvider.PrescriptionFileName);

        _dataProvider.PrescriptionFileNameAlertStatus = UpdateAlertStatus(errorMessage,
            showWarning: !isValid, showCaution: false, showLockout: false);
    }


    public void ValidateVrWarningsText()
    {
        (bool isValid, string? message) = VariableRatePrescriptionValidationRules.ValidateVrWarnings(
            _dataProvider.VariableRatePrescriptionWarnings);

        _dataProvider.VRPrescriptionWarningsAlertStatus = UpdateAlertStatus(message,
            showWarning: !isValid, showCaution: false, showLockout: false);
    }


    /// <summary>
    /// Like the file name check, this is not called by ValidateAll. The export verdict reads
    /// whatever status this last stored.
    /// </summary>
    public void ValidateMachineControllerType()
    {
        (bool isValid, string? message) = VariableRatePrescriptionValidationRules.ValidateMachineController(
            _dataProvider.MachineControllerType);

        _dataProvider.MachineControllerAlertStatus = UpdateAlertStatus(message,
            showWarning: !isValid, showCaution: false, showLockout: false);
    }


    /// <summary>
    /// The stored warning feeds the Notes line of GetExportValidationResult; ValidateModNames feeds
    /// the Modifications line in the same way.
    /// </summary>
    public void ValidateNotes()
    {
        (bool isValid, string? message) = VariableRatePrescriptionValidationRules.ValidateNotes(
            _dataProvider.Notes);

        _dataProvider.NotesAlertStatus = UpdateAlertStatus(message,
            showWarning: !isValid, showCaution: false, showLockout: false);
    }


    public void ValidateModNames()
    {
        (bool isValid, string? message) = VariableRatePrescriptionValidationRules.ValidateModNames(
            _dataProvider.ModNames);

        _dataProvider.ModNamesAlertStatus = UpdateAlertStatus(message,
            showWarning: !isValid, showCaution: false, showLockout: false);
    }

    /// <summary>
    /// HasErrors is true if any checked area has a warning, and HasCaution comes from rate cautions
    /// alone. WarningMessage is empty when nothing failed.
    /// </summary>
    public record ExportValidationResult
    {
        public bool HasErrors { get; init; }
        public bool HasCaution { get; init; }
        public string WarningMessage { get; init; } = string.Empty;
    }
}
