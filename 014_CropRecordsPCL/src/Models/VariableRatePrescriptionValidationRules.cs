using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Validation rules for variable rate prescription presets.
    /// </summary>
    public static class VariableRatePrescriptionValidationRules
    {
        // --- Constants ---
        private const int MaxPrescriptionFileNameLength = 20;
        private const int MaxVrWarningsLength = 500;
        private const int MaxNotesLength = 500;
        private const int MaxModNameLength = 15;
        private const int MaxProductNameLength = 10;
        private const double CautionThresholdLower = 80.0;
        private const double AcresToleranceBuffer = 0.7;
        private const double HectaresToleranceBuffer = 0.3;
        private const int MaxValidatedZoneCount = 10;

        public const string RateOfZeroCautionMessage = "Caution! You have a rate of 0 here. If this is intended, ignore this message.";

        // --- Area Validation ---

        /// <summary>
        /// Returns the appropriate tolerance buffer based on whether the area unit is metric (hectares) or imperial (acres).
        /// </summary>
        /// <param name="areaUnit">The area unit string (e.g., "Acres", "Hectares", "AC", "HA").</param>
        /// <returns>0.3 for metric units (hectares), 0.7 for imperial units (acres) or when unknown/null.</returns>
        public static double GetAcresToleranceBuffer(string? areaUnit)
        {
            // The unit is matched against the metric set as given, with no trimming or case change
            // of its own.
            if (!string.IsNullOrEmpty(areaUnit) && SwatConstants.Areas.MetricSet.Contains(areaUnit))
            {
                return HectaresToleranceBuffer;
            }

            return AcresToleranceBuffer;
        }

        // --- File Name Validation ---

        public static (bool IsValid, string ErrorMessage) ValidateFileName(string? fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return (false, "Prescription file name is empty");
            }

            var errors = new StringBuilder();

            // Both problems are collected on separate lines rather than stopping at the first one.
            if (SimpleRegex.HasSpecialCharacters(fileName))
            {
                errors.AppendLine("Prescription file name contains special characters");
            }

            if (fileName.Length > MaxPrescriptionFileNameLength)
            {
                errors.AppendLine($"Prescription file name is too long. Max {MaxPrescriptionFileNameLength} characters.");
            }

            return errors.Length > 0 ? (false, errors.ToString().TrimEnd()) : (true, string.Empty);
        }

        // --- Machine Controller Validation ---

        public static (bool IsValid, string ErrorMessage) ValidateMachineController(string? machineController)
        {
            if (string.IsNullOrEmpty(machineController))
            {
                return (false, "Machine controller name is empty");
            }

            return (true, string.Empty);
        }

        // --- Notes Validation ---

        public static (bool IsValid, string ErrorMessage) ValidateNotes(string? notes)
        {
            if (!string.IsNullOrEmpty(notes) && notes.Length > MaxNotesLength)
            {
                return (false, $"Notes are too long. Max {MaxNotesLength} characters. Current length {notes.Length}");
            }

            return (true, string.Empty);
        }

        public static (bool IsValid, string ErrorMessage) ValidateVrWarnings(string vrWarnings)
        {
            // Unlike the other text checks, a null value here throws instead of passing.
            if (vrWarnings.Length > MaxVrWarningsLength)
            {
                return (false, $"VR Warnings are too long. Max {MaxVrWarningsLength} characters. Current length {vrWarnings.Length}");
            }

            return (true, string.Empty);
        }

        // --- Mod Name Validation ---

        public static (bool IsValid, string ErrorMessage) ValidateModNames(IEnumerable<string>? modNames)
        {
            if (modNames == null)
            {
                return (false, "Data.Mods is null");
            }

            var errors = new StringBuilder();

            foreach (var modName in modNames)
            {
                // All overlong names are reported together, one line each. Null entries are not
                // skipped.
                if (modName.Length > MaxModNameLength)
                {
                    errors.AppendLine($"Mod name {modName} is too long. Max {MaxModNameLength} characters. Current length {modName.Length}");
                }
            }

            return errors.Length > 0 ? (false, errors.ToString().TrimEnd()) : (true, string.Empty);
        }

        // --- Product Name Validation ---

        public static (bool IsValid, string ErrorMessage) ValidateProductName(string? productName)
        {
            if (string.IsNullOrEmpty(productName))
            {
                // An empty name passes format checks; whether a name is required is decided in
                // ValidateProductLayer.
                return (true, string.Empty); // Empty is allowed (explicitly not validated)
            }

            if (productName.Length > MaxProductNameLength)
            {
                return (false, $"Product name is too long. Max {MaxProductNameLength} characters.");
            }

            if (SimpleRegex.HasSpecialCharacters(productName))
            {
                return (false, "Product name contains special characters");
            }

            return (true, string.Empty);
        }

        // --- Rate Deviation Calculation ---

        /// <summary>
        /// Calculates the percentage deviation of a rate from the average of the other non-zero rates.
        /// Returns 0 when there are no rates, the rate is zero or the average is zero.
        /// </summary>
        public static (double DeviationPercentage, bool IsCaution) CalculateRateDeviation(double rate, IList<double> allNonZeroRates)
        {
            // A zero rate is never measured against the layer, so zero rates cannot trigger a
            // deviation caution. ValidateRate reports them separately.
            if (allNonZeroRates == null || allNonZeroRates.Count == 0 || rate == 0)
            {
                return (0, false);
            }

            int currentRateIndex = allNonZeroRates.IndexOf(rate);
            double baseline;

            if (currentRateIndex >= 0 && allNonZeroRates.Count > 1)
            {
                baseline = allNonZeroRates
                    .Where((_, index) => index != currentRateIndex)
                    .Average();
            }
            else
            {
                // This runs when the rate is not in the list or the list holds only the rate. In
                // the single-entry case the baseline is the rate itself, so the deviation is 0.
                baseline = allNonZeroRates.Average();
            }

            if (baseline == 0)
            {
                return (0, false);
            }

            double deviation = Math.Abs((rate - baseline) / baseline * 100.0);
            // The threshold is inclusive, so exactly 80% already counts as a caution.
            bool isCaution = deviation >= CautionThresholdLower;
            return (deviation, isCaution);
        }

        /// <summary>
        /// Calculates deviation for multiple rates, returning results as a collection.
        /// </summary>
        public static IEnumerable<RateDeviation> CalculateRateDeviations(IEnumerable<double> rates)
        {
            var ratesList = rates.ToList();
            // Only positive rates form the baseline. Zero and negative rates are still reported,
            // but they never shift the average.
            var nonZeroRates = ratesList.Where(r => r > 0).ToList();
            var results = new List<RateDeviation>();

            foreach (var rate in ratesList)
            {
                // Each rate is compared against the same shared list. CalculateRateDeviation drops
                // the rate's own entry itself.
                var (deviation, isCaution) = CalculateRateDeviation(rate, nonZeroRates);
                results.Add(new RateDeviation(rate, deviation, isCaution));
            }

            return results;
        }

        #region Zone ACRE Validation

        public record ZoneAcresValidationResult(
            bool IsValid,
            double RxAcres,
            double ExpectedAcres,
            string ErrorMessage
        );

        /// <summary>
        /// Validates each Rx zone acre value against the expected acres from SWAT MAP.
        /// </summary>
        /// <param name="rxZoneAcres">Array of 10 Rx zone acre values from the view model.</param>
        /// <param name="expectedAcres">Array of 10 expected zone acre values, or null if no map exists.</param>
        /// <param name="toleranceBuffer">Allowed difference between Rx and expected acres.</param>
        /// <returns>Per-zone validation results.</returns>
        public static ZoneAcresValidationResult[] ValidateZoneAcresPerZone(
            double[]? rxZoneAcres,
            double[]? expectedAcres,
            double toleranceBuffer)
        {
            // The result always has ten entries, one per zone, whatever the input length.
            var results = new ZoneAcresValidationResult[MaxValidatedZoneCount];

            // If either side is missing, every zone passes with zeroed values, so callers never
            // see a null entry.
            if (rxZoneAcres == null || expectedAcres == null)
            {
                // Nothing to compare — default to valid for all zones.
                for (int i = 0; i < MaxValidatedZoneCount; i++)
                {
                    results[i] = new ZoneAcresValidationResult(true, 0, 0, string.Empty);
                }

                return results;
            }

            // Both arrays must hold at least ten values. Indexing runs 0 to 9, so a shorter array
            // throws.
            for (int i = 0; i < MaxValidatedZoneCount; i++)
            {
                // Both sides are rounded to one decimal before comparing, and the tolerance is
                // inclusive. Rx 10.04 becomes 10.0 and map 10.76 becomes 10.8; the difference of
                // 0.8 exceeds the acres buffer of 0.7, so the zone fails.
                var rxAcres = Math.Round(rxZoneAcres[i], 1);
                var mapAcres = Math.Round(expectedAcres[i], 1);
                var isValid = Math.Abs(rxAcres - mapAcres) <= toleranceBuffer;
                var errorMessage = isValid
                    ? string.Empty
                    : $"Zone acres ({rxAcres}) do not match SWAT MAP ({mapAcres})";

                results[i] = new ZoneAcresValidationResult(isValid, rxAcres, mapAcres, errorMessage);
            }

            return results;
        }

        /// <summary>
        /// Validates acre values for all 10 zones against SWAT MAP stats. Returns overall valid/invalid.
        /// </summary>
        /// <param name="rxZoneAcres">Array of 10 rx zone acre values from the view model.</param>
        /// <param name="generatedAcres">SWAT MAP acres stats, or null if no map exists.</param>
        /// <param name="areaUnit">Optional area unit to determine appropriate tolerance buffer. If null, uses acres buffer.</param>
        /// <returns>(true, "") if all zones match, (false, error) if any mismatch.</returns>
        public static (bool IsValid, string ErrorMessage) ValidateZoneAcres(
            double[]? rxZoneAcres,
            CropRecordsPCL.GIS.SurferGrid.SpecificGrids.SwatMapGridAcresStats? generatedAcres,
            string? areaUnit = null)
        {
            if (rxZoneAcres == null || generatedAcres == null)
            {
                // Nothing to compare — skip validation.
                return (true, string.Empty);
            }

            var toleranceBuffer = GetAcresToleranceBuffer(areaUnit);

            // Build expected acres array from SWAT MAP stats
            double[] expectedAcres = Enumerable.Range(1, MaxValidatedZoneCount)
                .Select(z => generatedAcres.GetAcresAtZone(z))
                .ToArray();

            var perZone = ValidateZoneAcresPerZone(rxZoneAcres, expectedAcres, toleranceBuffer);
            var hasMismatch = perZone.Any(r => !r.IsValid);
            if (hasMismatch)
            {
                // One combined message is returned; per-zone details are only available from
                // ValidateZoneAcresPerZone.
                return (false, "Rx zone acres do not match the selected SWAT MAP. Please update the Rx acres from VR Defaults.");
            }

            return (true, string.Empty);
        }

        #endregion

        #region Product/Rate Deduplication Checks

        /// <summary>
        /// Returns true if any non-empty names appear more than once in the collection.
        /// </summary>
        public static bool HasDuplicates(IEnumerable<string> names)
        {
            var nonEmpty = names.Where(n => !string.IsNullOrEmpty(n)).ToList();
            // Distinct uses ordinal, case-sensitive equality, so "Urea" and "urea" are not
            // duplicates. Null and empty names are ignored.
            return nonEmpty.Count != nonEmpty.Distinct().Count();
        }

        #endregion

        #region Rate Deviation Check

        public record RateValidationResult(
            bool IsWarning,
            bool IsCaution,
            string Message
        )
        {
            public static readonly RateValidationResult Valid = new(false, false, string.Empty);
            public bool HasIssue => IsWarning || IsCaution;
        }

        /// <summary>
        /// Returns true when the raw string representation of a rate has a leading zero (e.g. "08"),
        /// regardless of its parsed numeric value.
        /// </summary>
        public static bool HasLeadingZero(string? value)
        {
            // Only a '0' followed by a digit 1-9 counts. "0.5", "0" and "00" are not flagged.
            return value is { Length: >= 2 } && value[0] == '0' && value[1] is >= '1' and <= '9';
        }

        /// <summary>
        /// Validates a single rate row against the caution threshold (80%).
        /// </summary>
        /// <param name="rate">The parsed decimal value.</param>
        /// <param name="rawValue">The original text from the input field (used for leading-zero check).</param>
        /// <param name="allNonZeroRates">All non-zero rates in the same layer.</param>
        /// <param name="hasOperation">Whether this layer row has an operation selected.</param>
        /// <param name="hasProduct">Whether this layer row has a product/blend selected.</param>
        public static RateValidationResult ValidateRate(
            double rate,
            string? rawValue,
            IList<double> allNonZeroRates,
            bool hasOperation,
            bool hasProduct)
        {
            // The leading-zero warning is checked first, so a raw value such as "08" is reported
            // as a warning even if the rate would also deviate.
            if (HasLeadingZero(rawValue))
            {
                return new RateValidationResult(IsWarning: true, IsCaution: false,
                    Message: $"Rate has a leading zero. Did you mean {rate}?");
            }

            // With no non-zero rates in the layer, every rate here is zero. That only matters when
            // the row already has an operation or product selected; a completely empty row stays
            // valid.
            if (!allNonZeroRates.Any())
            {
                if (hasOperation || hasProduct)
                {
                    return new RateValidationResult(IsWarning: false, IsCaution: true,
                        Message: RateOfZeroCautionMessage);
                }

                return RateValidationResult.Valid;
            }

            // A zero rate in a layer that has other rates always gets the zero caution instead of
            // a deviation percentage.
            if (rate == 0)
            {
                return new RateValidationResult(IsWarning: false, IsCaution: true,
                    Message: RateOfZeroCautionMessage);
            }

            var (deviation, isCaution) = CalculateRateDeviation(rate, allNonZeroRates);
            if (isCaution)
            {
                return new RateValidationResult(IsWarning: false, IsCaution: true,
                    Message: $"Caution! This Rate triggered a caution! \n" +
                               $"Deviation from Layer average is {Math.Round(deviation, 2)}%\n" +
                               $"If this rate is intended, ignore this message.");
            }

            return RateValidationResult.Valid;
        }

        #endregion

        #region Operation vs Rate Check

        /// <summary>
        /// Returns true when the row passes the operation check.
        /// Operation is required when any non-zero rate exists.
        /// When there are no rates, operation is required if a product name was set (otherwise the product
        /// would be a zombie with no rate or operation). If both are absent the row is effectively empty — no error.
        /// </summary>
        public static bool ValidateOperationRequired(bool hasProduct, bool hasNonZeroRates, bool hasOperation)
        {
            if (hasOperation)
            {
                return true; // operation is present — no error regardless of rates/product
            }

            // No operation — error only when rates exist OR a product name was typed (zombie-product case).
            return !hasProduct && !hasNonZeroRates;
        }

        #endregion

        #region Product Layer Validation

        /// <summary>
        /// Validates product name on a layer row against all conditions.
        /// </summary>
        public static (bool IsValid, string ErrorMessage) ValidateProductLayer(
            string? productName,
            string? operation,
            Guid fertilizerId,
            Guid blendId,
            IList<string> allProductNames,
            int currentIndex,
            bool hasNonZeroRates)
        {
            const string noneOperation = "None";
            const string fertilizerOperation = "Fertilizer";

            // An operation of "None" counts the same as no operation.
            bool hasOperation = !string.IsNullOrEmpty(operation) && operation != noneOperation;

            // Duplicate check
            if (!string.IsNullOrEmpty(productName) && allProductNames.Where((name, idx) => idx != currentIndex).Any(name => name == productName))
            {
                return (false, "Duplicate Product Name");
            }

            // Product must exist when operation exists
            if (hasOperation && string.IsNullOrEmpty(productName))
            {
                return (false, "Product name is missing when operation exists");
            }

            // Fertilizer ID/Blend ID check
            if (hasOperation && operation == fertilizerOperation && fertilizerId == Guid.Empty && blendId == Guid.Empty)
            {
                return (false, "Product must be selected from the dropdown for Fertilizer operations");
            }

            // Product name format validation
            var (isProductValid, productValidationError) = ValidateProductName(productName);
            if (!isProductValid)
            {
                return (false, productValidationError);
            }

            // Product required when rates exist
            if (hasNonZeroRates && string.IsNullOrEmpty(productName))
            {
                return (false, "Product name is missing when rates exist");
            }

            return (true, string.Empty);
        }

        #endregion
    }
}
