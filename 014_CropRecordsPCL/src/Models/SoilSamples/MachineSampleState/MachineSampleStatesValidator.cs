/*
 * Validates either one machine override or an array of overrides. Two rules apply: each override's
 * import date must satisfy the InDateRangeValidator base rule, and each reason must be non-empty.
 * A value of any other type is rejected outright.
 */
using System.ComponentModel.DataAnnotations;
using CropRecordsPCL.FormValidation;

namespace CropRecordsPCL.Models.SoilSamples.MachineSampleState;

public class MachineSampleStatesValidator : InDateRangeValidator
{
    public MachineSampleStatesValidator(string StartDateProperty, string EndDateProperty, string StartAfterTargetError = null, string TargetAfterEndError = null) : base(StartDateProperty, EndDateProperty, StartAfterTargetError, TargetAfterEndError)
    {

    }

    /// <summary>
    /// The {article} placeholder becomes "are" for arrays and "is" for a single override, for
    /// example "Machine override Reason is required".
    /// </summary>
    private const string ReasonRequiredError = "Machine override Reason {article} required";

    protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
    {
        var memberName = validationContext.MemberName ?? "Unknown";
        // A null value matches neither type pattern, so it also gets "Unsupported value type".
        if (value is not MachineSampleStateDto and not MachineSampleStateDto[])
            return new ValidationResult("Unsupported value type");

        if (value is MachineSampleStateDto[] arrResult)
        {
            // Min and Max skip null import dates. Checking only the earliest and the latest date
            // against the base rule stands in for checking every entry.
            var minDte = arrResult.Min(state => state.ImportDate);
            var valResult = base.IsValid(minDte, validationContext);
            if (valResult != ValidationResult.Success)
                return valResult;

            var maxDte = arrResult.Max(state => state.ImportDate);
            valResult = base.IsValid(maxDte, validationContext);
            if (valResult != ValidationResult.Success)
                return valResult;

            // This is true when at least one override has a null or empty reason. A
            // whitespace-only reason still passes.
            var hasReasons = arrResult.Any(state => string.IsNullOrEmpty(state.Reason));
            if (hasReasons)
                return new ValidationResult(ReasonRequiredError.Replace("{article}", "are"),
                    new[] {memberName});

            return ValidationResult.Success;
        }

        // A single override has its reason checked before its date, so a missing reason hides any
        // date error.
        var soloResult = (MachineSampleStateDto)value;
        if (string.IsNullOrEmpty(soloResult.Reason))
            return new ValidationResult(ReasonRequiredError.Replace("{article}", "is"),
                new[] {memberName});

        return base.IsValid(soloResult.ImportDate, validationContext);
    }
}
