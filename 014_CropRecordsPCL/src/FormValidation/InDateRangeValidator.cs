/*
 * Validation attribute that checks that the decorated date falls between two other date properties
 * of the same object. The untyped override finds the decorated member by its name, reads its value
 * and passes it to the typed overload. A null decorated value passes. A null start or end skips
 * only that bound.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.FormValidation;

public class InDateRangeValidator : ValidationAttribute
{
    private string _startDateProperty;
    private string _endDateProperty;
    private string? _startAfterTargetError;
    private string? _targetAfterEndError;
    
    /// <summary>
    /// The first two arguments are property names looked up on the validated object's type. The
    /// last two replace the default messages for the lower and upper bound failures.
    /// </summary>
    public InDateRangeValidator(string StartDateProperty, string EndDateProperty, string? StartAfterTargetError = null, string? TargetAfterEndError = null)
    {
        _startDateProperty = StartDateProperty;
        _endDateProperty = EndDateProperty;
        _startAfterTargetError = StartAfterTargetError;
        _targetAfterEndError = TargetAfterEndError;
    }

    /// <summary>
    /// Returns the first failure found, checking the start before the end. Each error names all
    /// three members, so the message can attach to every field involved.
    /// </summary>
    protected ValidationResult IsValid(DateTime? targetValue, ValidationContext validationContext)
    {
        string targetName = validationContext.MemberName ?? "Unknown Target";
        var startDateProperty = validationContext.ObjectType.GetProperty(this._startDateProperty);
        var endDateProperty = validationContext.ObjectType.GetProperty(this._endDateProperty);
       
        // A property name that does not resolve gives a validation error rather than an exception.
        if (startDateProperty == null || endDateProperty == null)
        {
            return new ValidationResult($"Unknown property: {_startDateProperty} or {_endDateProperty}");
        }

        var startDate = startDateProperty.GetValue(validationContext.ObjectInstance);
        var endDate = endDateProperty.GetValue(validationContext.ObjectInstance);
        
        // We are validating mid-dates so if they don't exist, we can't validate them.
        if (!targetValue.HasValue)
        {
            return ValidationResult.Success;
        }

        // The comparisons are strict, so equal dates pass: a start of 5 May with a target of 5 May
        // succeeds.
        if (startDate is DateTime _startDate)
        {
            if (_startDate > targetValue.Value)
            {
                return new ValidationResult(_startAfterTargetError ?? $"Start date cannot be after mid date.", 
                    new []{ startDateProperty.Name, targetName, endDateProperty.Name });
            }
        }

        if (endDate is DateTime _endDate)
        {
            if (targetValue.Value > _endDate)
            {
                return new ValidationResult(_targetAfterEndError ?? $"Mid date cannot be after end date.",
                    new []{ startDateProperty.Name, targetName, endDateProperty.Name });
            }
        }
        
        return ValidationResult.Success;
    }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        string targetName = validationContext.MemberName ?? "Unknown Target";
        // With no member name, the lookup uses "Unknown Target". That finds no property and so
        // reports it as unknown.
        var targetProperty = validationContext.ObjectType.GetProperty(targetName);
        
        if (targetProperty == null)
        {
            return new ValidationResult("Unknown property: " + targetName);
        }
        
        var targetDate = targetProperty.GetValue(validationContext.ObjectInstance);
        // A value that is not a date becomes null here and therefore passes.
        return IsValid(targetDate as DateTime?, validationContext);
    }
}
