using System;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.FormValidation;

/// <summary>
/// Custom validation attribute for validating that one date property comes before or equals another.
/// Can be used at both property level and class level.
/// </summary>
/// <remarks>
/// <para>
/// Property level usage - validates a single property against another:
/// </para>
/// <example>
/// <code>
/// [DateRangeValidator("startDate", "endDate")]
/// public DateTime? StartDate { get; set; }
/// public DateTime? EndDate { get; set; }
/// </code>
/// </example>
/// <para>
/// Class level usage - applied to the class, validates two in-class properties:
/// </para>
/// <example>
/// <code>
/// [DateRangeValidator("StartDate", "EndDate")]
/// public class DateRange
/// {
///     public DateTime? StartDate { get; set; }
///     public DateTime? EndDate { get; set; }
/// }
/// </code>
/// </example>
/// </remarks>
public class DateRangeValidator : ValidationAttribute
{
    private string _propertyName;
    private string _comparisonPropertyName;
    private string? _errorTarget;

    /// <param name="startDateProperty">Name of the property that is the start date.</param>
    /// <param name="endDateProperty">Name of the property that is the end date.</param>
    /// <param name="errorTarget">Optional property name of the error target. Should not be used for class level validation.</param>
    public DateRangeValidator(string startDateProperty, string endDateProperty, string? errorTarget = null)
    {
        _propertyName = startDateProperty;
        _comparisonPropertyName = endDateProperty;
        _errorTarget = errorTarget;
    }

    /// <summary>
    /// value itself is ignored. Both dates are read from the object by name, so this works the same
    /// on a property or on a class.
    /// </summary>
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        var targetProperty = validationContext.ObjectType.GetProperty(this._propertyName);
        var comparisonProperty = validationContext.ObjectType.GetProperty(this._comparisonPropertyName);
        if (_errorTarget != null)
        {
            // The result of this lookup is discarded, so errorTarget has no effect on the outcome.
            validationContext.ObjectType.GetProperty(this._errorTarget);
        }
        
        if (targetProperty == null || comparisonProperty == null)
        {
            // A misspelled property name shows up as a validation error rather than an exception.
            return new ValidationResult($"Unknown property: {_propertyName} or {_comparisonPropertyName}");
        }

        var startDate = targetProperty.GetValue(validationContext.ObjectInstance);
        var endDate = comparisonProperty.GetValue(validationContext.ObjectInstance);

        // If either date is unset, the range is treated as valid.
        if (startDate == null || endDate == null)
        {
            return ValidationResult.Success;
        }

        // A property that is not a DateTime becomes null here and always passes.
        var startDateValue = startDate as DateTime?;
        var endDateValue = endDate as DateTime?;

        if (startDateValue != null && endDateValue != null && startDateValue > endDateValue)
        {
            // Both member names are attached so each field shows the error. Equal dates pass.
            return new ValidationResult(
                ErrorMessage ?? $"Start date cannot be after end date.",
                new [] { targetProperty.Name, comparisonProperty.Name });
        }
        
        return ValidationResult.Success;
    }
}
