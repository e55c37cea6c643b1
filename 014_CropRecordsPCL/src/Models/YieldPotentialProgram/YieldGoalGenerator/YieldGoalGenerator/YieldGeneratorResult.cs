/*
 * Holds the outcome of one generation: targets, unit, field factor, whether benchmark defaults
 * were used, and an error message whose non-empty value makes HasError true.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;

public class YieldGeneratorResult
{
    public string ErrorMessage { get; set; } = string.Empty;

    public double FieldFactor { get; set; }
    public bool DefaultData { get; set; }

    public IEnumerable<YieldTarget> YieldTargets { get; set; } = Array.Empty<YieldTarget>();

    public string YieldGoalUnit { get; set; } = string.Empty;

    public bool HasError()
    {
        return !string.IsNullOrEmpty(ErrorMessage);
    }

    /// <summary>
    /// Each access builds a new instance with ten zones numbered 1 to 10, targets 0 and
    /// distribution 1, already flagged as an error.
    /// </summary>
    public static YieldGeneratorResult Empty =>
        new()
        {
            ErrorMessage = "No yield data found",
            FieldFactor = 1,
            DefaultData = true,
            YieldTargets = Enumerable.Range(1, 10).Select(i => new YieldTarget(i, 0, 1, 0)),
        };
}
