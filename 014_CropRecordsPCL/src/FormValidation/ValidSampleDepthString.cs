/*
 * Validation attribute for a soil sample depth string. It must parse through SoilTestHelper, with
 * no value written as negative, and use inches or centimetres.
 */
using CropRecordsPCL.Models;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CropRecordsPCL.FormValidation;

public class ValidSampleDepthString : ValidationAttribute
{
    private string _defaultUnits;
    
    /// <summary>
    /// The default units are passed on to the depth parser unchanged.
    /// </summary>
    public ValidSampleDepthString(string DefaultUnits = "in")
    {
        _defaultUnits = DefaultUnits;
    }
    
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        var stringValue = value as string;
        
        // Null, or any value that is not a string, fails here.
        if (stringValue is null)
        {
            return new ValidationResult($"Could not parse depth: {value}", new[] { validationContext.MemberName });
        }
        
        if (!SoilTestHelper.TryParseSoilTestSampleDepth(stringValue, this._defaultUnits, out var start,
                out var end, out var unit))
        {
            return new ValidationResult($"Could not parse depth ({value})", new[] { validationContext.MemberName });
        }

        // More than one hyphen means something beyond a single range separator. In that case the
        // string is searched for each parsed value written right after a hyphen.
        bool containsHyphen = stringValue.Count(c => c == '-') > 1;
        if (containsHyphen)
        {
            if (stringValue.Contains($"-{start}"))
            {
                return new ValidationResult("Start value must be greater than 0.", new[] { validationContext.MemberName });
            }
        }
        
        if (containsHyphen)
        {
            if (stringValue.Contains($"-{end}"))
            {
                return new ValidationResult("End value must be greater than 0.", new[] { validationContext.MemberName });
            }    
        }
        
        // The comparison is exact and case-sensitive, so "IN" or "Cm" fail.
        if (unit != "in" && unit != "cm")
        {
            return new ValidationResult("Units must be in or cm.", new[] { validationContext.MemberName });
        }

        return ValidationResult.Success;
    }
}
