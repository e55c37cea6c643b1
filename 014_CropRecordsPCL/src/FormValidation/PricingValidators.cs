/*
 * A static check of one price and unit pair, plus an attribute that runs it over every priced
 * entry of a ProductPriceEntries value.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CropRecordsPCL.FormValidation;

public static class ProductPriceValidator
{
    /// <summary>
    /// Validates a price entry: if a price is set, a price unit must also be set,
    /// and a given price unit must be one of the known units.
    /// </summary>
    public static List<ValidationResult> ValidateFertilizerPrice(double? price, string priceUnit) {
        List<ValidationResult> results = new List<ValidationResult>();

        // Any price counts as set here, zero included; only a missing price lets the unit stay
        // empty.
        if (price.HasValue && string.IsNullOrEmpty(priceUnit)) { 
            results.Add(new ValidationResult("A price unit must be selected when a price is set.", new[] { nameof(priceUnit) }));
        }
        // A unit is checked against the known list even when no price is given, so both errors can
        // come back together.
        if (!string.IsNullOrEmpty(priceUnit) && !SwatConstants.FertilizerPricing.Units.All.Contains(priceUnit))
        {
            results.Add(new ValidationResult($"'{priceUnit}' is not a valid price unit.", new[] { nameof(priceUnit) }));
        }
        return results;
    }
}

public class ValidProductPrices : ValidationAttribute
{
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        // Null, or any value of another type, passes without checks.
        if (value is not ProductPriceEntries prices)
        {
            return ValidationResult.Success;
        }
        
        foreach (var (_, price) in prices.WithPrices)
        {
            var validationResults = ProductPriceValidator.ValidateFertilizerPrice(price.Price, price.PriceUnit);
            if (validationResults.Count > 0)
            {
                // Only the first error of the first failing entry is reported. It is attached to
                // the decorated member rather than to the unit.
                var validationResult = validationResults[0];
                return new ValidationResult(validationResult.ErrorMessage, 
                    new [] { validationContext.MemberName });
            }

        }

        return ValidationResult.Success;
    }
}
