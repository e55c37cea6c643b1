using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Extension methods for VRMRProduct and arrays
    /// </summary>
    public static class VRMRProductExtensions
    {
        // Constants for tank operation values
        private const string None = "None";
        private const string Fertilizer = "Fertilizer";
        private const string Unknown = "Unknown";

        /// <summary>
        /// isValid is false both for warnings and for duplicate names, so a false result alone does
        /// not mean the operation must stop.
        /// </summary>
        public static (bool isValid, string message) ValidateAllLayers(this VRMRProduct[] layers)
        {
            StringBuilder sb = new StringBuilder();
            bool isValid = true;

            // An empty or null array returns early with a message instead of an empty one.
            if (layers == null || !layers.Any())
            {
                return (isValid: false, message: "Layers are null or empty.");
            }

            List<string> layerNames = new List<string>();
            bool hasWarnings = false;   // Track warnings instead of errors

            for (int i = 0; i < layers.Length; i++)
            {
                var vrmrProduct = layers[i];
                // "Unknown" counts as no name, matching the placeholder written by
                // GetProductInformation.
                bool hasProductName = !(string.IsNullOrWhiteSpace(vrmrProduct.ProductName) || vrmrProduct.ProductName == Unknown);
                bool hasTankOperation = !(string.IsNullOrWhiteSpace(vrmrProduct.TankOperation) || vrmrProduct.TankOperation == None);
                // Only positive rates count, so zero and the negative marker values make a layer
                // look as if it has no rates.
                bool hasZoneRates = vrmrProduct.ZoneRates.Where(x => x > 0).ToList().Any();

                // Blank layers are skipped, so unused slots among the five raise no warnings.
                if (hasZoneRates || hasTankOperation || hasProductName)
                {
                    // Perform product specific validation
                    var (specificProductHasError, specificProductMessage) = ValidateProductNameAndFormat(vrmrProduct.ProductName);

                    // Treat missing product name as a warning, not an error
                    if (!hasProductName && (hasTankOperation || hasZoneRates))
                    {
                        hasWarnings = true;
                        sb.AppendLine($"Layer {i + 1} Warning, Product name is missing when tank operation or rates exist.");
                    }

                    // Treat missing fertilizer/blend selection as a warning, not an error
                    if (hasTankOperation && vrmrProduct.TankOperation == Fertilizer && vrmrProduct.FertilizerID == Guid.Empty && vrmrProduct.BlendID == Guid.Empty)
                    {
                        hasWarnings = true;
                        sb.AppendLine($"Layer {i + 1} Warning, Product must be selected from the dropdown for Fertilizer operations.");
                    }
                    if (!hasTankOperation && (hasZoneRates || hasProductName))
                    {
                        hasWarnings = true;
                        sb.AppendLine($"Layer {i + 1} Warning, Tank operation is missing when rates or product name exist.");
                    }

                    // The check against Unknown repeats what hasProductName already excludes, so
                    // any named layer joins the duplicate check.
                    if (hasProductName && vrmrProduct.ProductName != Unknown)
                    {
                        layerNames.Add(vrmrProduct.ProductName);
                    }
                    if (specificProductHasError)
                    {
                        hasWarnings = true;
                        sb.AppendLine(specificProductMessage);
                    }
                }

            }
            
            // Set validity based on warnings (warnings don't prevent operation)
            if (hasWarnings)
            {
                isValid = false;  // This tells the caller there were warnings, but operation can continue
            }
            
            // Keep duplicate names as actual error
            if (VariableRatePrescriptionValidationRules.HasDuplicates(layerNames))
            {
                isValid = false;
                sb.AppendLine("Duplicate layer names found.");
            }

            // Trim trailing new line if validation issues occurred
            if (!isValid && sb.ToString().EndsWith(Environment.NewLine))
            {
                sb.Length -= Environment.NewLine.Length;
            }

            return (isValid: isValid, message: sb.ToString());
        }
        /// <summary>
        /// Checks whether the layer has valid data
        /// </summary>
        /// <param name="layer">The layer to check.</param>
        /// <returns>True if the layer has valid data, otherwise false.</returns>
        public static bool IsValidLayer(this VRMRProduct layer)
        {
            bool hasProductName = !string.IsNullOrWhiteSpace(layer.ProductName);
            bool hasTankOperation = !string.IsNullOrWhiteSpace(layer.TankOperation) && layer.TankOperation != "None";
            // A ZoneRates of null throws here.
            bool hasZoneRates = layer.ZoneRates.Where(x => x > 0).ToList().Any();

            // If it doesn't have at least one zone rate, its name, or its tank operation, then it's blank and it can be skipped
            if (!hasZoneRates && !hasTankOperation && !hasProductName)
            {
                return false;
            }

            // If there's no tank operation but a name or rates exist, that's also no good
            if (!hasTankOperation && (hasProductName || hasZoneRates))
            {
                return false;
            }

            // If there's no product name (but we passed the previous check that requires a value), it's no good
            if (!hasProductName && (hasTankOperation || hasZoneRates))
            {
                return false;
            }

            // If there's no Zone Rate, that's no good either
            if (!hasZoneRates && (hasTankOperation || hasProductName))
            {
                return false;
            }

            return true;   // Everything looks good!
        }

        /// <summary>
        /// Returns the message that caution exists in any of the layers
        /// </summary>
        /// <param name="layers">The multiple <see cref="VRMRProduct"/> layers to check</param>
        /// <returns>The caution message of the first <see cref="VRMRProduct"/> layer that has one, otherwise an empty string.</returns>
        public static string AnyLayersHaveCaution(this VRMRProduct[] layers)
        {
            // Stops at the first layer with a caution, so later layers are not reported. Layer
            // numbers in the message start at 1.
            for (int i = 0; i < layers.Length; i++)
            {
                var layer = layers[i];
                var caution = layer.LayerHasCaution(i + 1);
                if (caution.Length > 0)
                {
                    return caution;
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Returns the message that caution exists in this layer
        /// </summary>
        /// <param name="layer">The individual <see cref="VRMRProduct"/> layer to check</param>
        /// <param name="layerIndex">The layer index that is being validated</param>
        /// <returns>A string of the set of caution messages for this <see cref="VRMRProduct"/> layer.</returns>
        private static string LayerHasCaution(this VRMRProduct layer, int layerIndex)
        {
            StringBuilder sb = new StringBuilder();

            // Uses the same emptiness rules as ValidateAllLayers, which treat "Unknown" and "None"
            // as absent.
            bool hasProductName = !string.IsNullOrWhiteSpace(layer.ProductName) && layer.ProductName != Unknown;
            bool hasTankOperation = !string.IsNullOrWhiteSpace(layer.TankOperation) && layer.TankOperation != None;
            var nonZeroZoneRates = layer.ZoneRates.Where(x => x > 0).ToList();
            bool hasZoneRates = nonZeroZoneRates.Any();

            // Short circuit empty layer
            if (!hasZoneRates && !hasTankOperation && !hasProductName)
            {
                return string.Empty;
            }

            if (!hasZoneRates && (hasProductName || hasTankOperation))
            {
                sb.AppendLine($"Layer {layerIndex} is missing rates when product name or tank operation exist.");
            }

            bool hasLargeDeviation = false;
            // Compares only positive rates with each other and stops at the first large deviation,
            // so only one message is added.
            foreach (var rate in nonZeroZoneRates)
            {
                var hasLargeDeviationForZoneRate = VariableRatePrescriptionValidationRules.CalculateRateDeviation(rate, nonZeroZoneRates).IsCaution;
                if (hasLargeDeviationForZoneRate)
                {
                    hasLargeDeviation = true;
                    break;
                }
            }

            if (hasLargeDeviation)
            {
                sb.AppendLine($"One or more rates have a large deviation from the average rate.");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Checks whether the product name is valid. If the name is not valid, this method returns true with an error message.
        /// Duplicate Name validation is done in another step.
        /// </summary>
        public static (bool hasError, string errorMessage) ValidateProductNameAndFormat(string productName)
        {
            // Validate name
            var (isProductNameValid,productNameIssue) = VariableRatePrescriptionValidationRules.ValidateProductName(productName);
            if (!isProductNameValid)
            {
                return (hasError: true, errorMessage: $"Product '{productName}': {productNameIssue}");
            }
            else
            {
                return (hasError: false, errorMessage: string.Empty);
            }
        }
    }
}
