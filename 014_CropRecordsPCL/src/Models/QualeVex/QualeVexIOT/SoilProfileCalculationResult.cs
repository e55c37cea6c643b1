/*
 * Holds a soil profile result. It is either a plain copy of the source profile, or a profile whose
 * wilting point, field capacity and porosity are moved to fit observed moisture percentiles and
 * the maximum. The second constructor runs Calculate once. UpdateFromProfile can later overwrite
 * those values on the result.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class SoilProfileCalculationResult
{
    private readonly IQualeVexIOTSoilProfileProperties _source;
    private readonly double _vwcLowPercentile;
    private readonly double _vwcHighPercentile;
    private readonly double _vwcMaximum;

    public IQualeVexIOTSoilProfileProperties Result { get; }

    /// <summary>
    /// Result is a DTO copy of the source; the percentile fields stay 0 and are not used.
    /// </summary>
    public SoilProfileCalculationResult(IQualeVexIOTSoilProfileProperties source)
    {
        _source = source;
        Result = source.ToDto();
    }

    public SoilProfileCalculationResult(IQualeVexIOTSoilProfileProperties source, double vwcLowPercentile, double vwcHighPercentile, double vwcMaximum)
    {
        _source = source;
        _vwcLowPercentile = vwcLowPercentile;
        _vwcHighPercentile = vwcHighPercentile;
        _vwcMaximum = vwcMaximum;
        Result = Calculate();
    }

    /// <summary>
    /// Changes Result in place. Depth changes only when a value is passed; ids and Tau are never
    /// touched.
    /// </summary>
    public void UpdateFromProfile(IQualeVexIOTSoilProfileProperties source, double? depth = null)
    {
        if (depth.HasValue)
        {
            Result.Depth = depth.Value;
        }

        Result.FieldCapacity = source.FieldCapacity;
        Result.WiltingPoint = source.WiltingPoint;
        Result.Porosity = source.Porosity;
    }

    private QualeVexIOTSoilProfileDto Calculate()
    {
        var updatedWiltingPoint = CalculateUpdatedWiltingPoint(_source.WiltingPoint, _source.FieldCapacity);
        var updatedFieldCapacity = CalculateUpdatedFieldCapacity(_source.FieldCapacity, _source.WiltingPoint);
        // Porosity is worked out after field capacity, because it depends on the updated value.
        var updatedPorosity = CalculateUpdatedPorosity(_source.Porosity, _source.FieldCapacity, updatedFieldCapacity);

        return new QualeVexIOTSoilProfileDto
        {
            QualeVexIOTSoilProfileId = _source.QualeVexIOTSoilProfileId,
            QualeVexIOTDeviceId = _source.QualeVexIOTDeviceId,
            Depth = _source.Depth,
            FieldCapacity = updatedFieldCapacity,
            WiltingPoint = updatedWiltingPoint,
            Porosity = updatedPorosity,
            Tau = _source.Tau
        };
    }

    /// <summary>
    /// If field capacity is at or above the high percentile, it drops by the amount the low
    /// percentile falls below the wilting point, but never below the high percentile. Example:
    /// field capacity 0.30, wilting point 0.10, low 0.06, high 0.25 give max(0.25, 0.26) = 0.26. If
    /// the high percentile exceeds field capacity, the high percentile is returned.
    /// </summary>
    private double CalculateUpdatedFieldCapacity(double fieldCapacity, double wiltingPoint)
    {
        if (Math.Max(fieldCapacity, _vwcHighPercentile) == fieldCapacity)
        {
            return _vwcLowPercentile < wiltingPoint
                ? Math.Max(_vwcHighPercentile, fieldCapacity - (wiltingPoint - _vwcLowPercentile))
                : Math.Max(fieldCapacity, _vwcHighPercentile);
        }

        return _vwcHighPercentile > fieldCapacity ? _vwcHighPercentile : fieldCapacity;
    }

    /// <summary>
    /// Keeps the original gap between porosity and field capacity, but never goes below the
    /// observed maximum. Example: porosity 0.45 and field capacity 0.30 give a gap of 0.15; with
    /// the updated field capacity 0.26 this is 0.41, and an observed maximum of 0.43 gives 0.43.
    /// </summary>
    private double CalculateUpdatedPorosity(double porosity, double fieldCapacityOriginal, double updatedFieldCapacity)
    {
        return Math.Max(_vwcMaximum, updatedFieldCapacity + (porosity - fieldCapacityOriginal));
    }

    /// <summary>
    /// Mirror of the field-capacity rule. If the wilting point is at or below the low percentile,
    /// it rises by the amount the high percentile exceeds field capacity, capped at the low
    /// percentile. Example: wilting point 0.10, field capacity 0.30, low 0.12, high 0.33 give
    /// min(0.12, 0.13) = 0.12. Otherwise the lower of the two is returned.
    /// </summary>
    private double CalculateUpdatedWiltingPoint(double wiltingPoint, double fieldCapacity)
    {
        if (Math.Min(wiltingPoint, _vwcLowPercentile) == wiltingPoint)
        {
            return _vwcHighPercentile > fieldCapacity
                ? Math.Min(_vwcLowPercentile, wiltingPoint + (_vwcHighPercentile - fieldCapacity))
                : Math.Min(wiltingPoint, _vwcLowPercentile);
        }

        return _vwcLowPercentile < wiltingPoint ? _vwcLowPercentile : wiltingPoint;
    }
}
