/*
 * Advances a device's surface-layer moisture by one 30-minute step, entirely in the constructor.
 * It works on a copy of the state and derives evaporation from the stage before updating it. It
 * then balances stored water against rain, limited evaporation and percolation, clamped between
 * wilting point and porosity. The new state and a percent reading are exposed as State and Result.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSurfaceMoistureCalculator
{
    /// <summary>
    /// 30 minutes as a fraction of a day, about 0.0208.
    /// </summary>
    private const double TimestepDays = 30.0 / 1440.0;
    
    private const double TimestepSeconds = 30 * 60;
    
    private const double Ks = 0.1;
    
    public QualeVexIOTSurfaceMoistureCalculationState State { get; }
    public QualeVexIOTSoilMoistureDto Result { get; }

    public QualeVexIOTSurfaceMoistureCalculator
    (
        QualeVexIOTSurfaceMoistureCalculationState calculationState,
        QualeVexIOTSurfaceMoistureCalculationItem record,
        IQualeVexIOTSoilProfileProperties profile
    )
    {
        State = calculationState.Copy();
        var dz = record.DepthMeters;
        var swcPrev = State.GetSwcPrev(dz);
        var swcLower = profile.WiltingPoint * dz;
        var thetaPrev = swcPrev / dz;
        // Evaporation is computed before UpdateStage, so it uses the stage from the start of the
        // step.
        var evap = CalculateUnlimitedEvaporation(profile.Tau, record.PetMetersPerTimestep);
        State.UpdateStage(TimestepDays, evap, record.RainFallMeters, swcPrev - evap);

        // Evaporation cannot take water below the wilting point, e.g. 0.05 stored, 0.04 at wilting
        // point and 0.02 demand give 0.01.
        var evapLimited = Math.Min(evap, Math.Max(swcPrev - swcLower, 0.0));
        var perc = CalculatePercolation(thetaPrev, profile.FieldCapacity, dz);
        var theta = CalculateWaterBalance(swcPrev, record.RainFallMeters, evapLimited, perc, profile, dz);

        State.UpdateTheta(theta);

        Result = CreateResult(record, theta);
    }

    private double CalculateUnlimitedEvaporation
    (
        double tau,
        double pet
    )
    {
        if (State.StageOne)
        {
            return pet;
        }

        // Stage-two evaporation follows the square root of elapsed stage-two time, so each step
        // evaporates less than the one before.
        var sqrtCurrent = Math.Sqrt(State.StageTwoDays + TimestepDays);
        var sqrtPrevious = Math.Sqrt(State.StageTwoDays);
        return .001 * tau * (sqrtCurrent - sqrtPrevious);
    }

    private static double CalculatePercolation
    (
        double theta,
        double fc,
        double dz
    )
    {
        if (theta <= fc)
        {
            return 0.0;
        }

        var decay = Ks / (theta - fc);
        // Example: an excess of 0.05 over 0.2 m gives a decay of 2 and exp(-900), so practically
        // all 0.01 m drains in one step.
        return (theta - fc) * dz * (1.0 - Math.Exp(-TimestepSeconds / decay));
    }

    private static double CalculateWaterBalance
    (
        double swcPrev,
        double rainMeters,
        double evap,
        double percolation,
        IQualeVexIOTSoilProfileProperties profile,
        double dz
    )
    {
        var swcNewUnclamped = swcPrev + rainMeters - evap - percolation;
        var swcNew = swcNewUnclamped;
        swcNew = Math.Max(swcNew, profile.WiltingPoint * dz);
        swcNew = Math.Min(swcNew, profile.Porosity * dz);

        return dz > 0 ? swcNew / dz : 0;
    }

    private static QualeVexIOTSoilMoistureDto CreateResult
    (
        QualeVexIOTSurfaceMoistureCalculationItem record,
        double theta
    )
    {
        // Converts the fraction to percent, e.g. 0.24 → 24, and stores it as both Value and
        // FilteredValue.
        var percent = theta * 100;
        return new QualeVexIOTSoilMoistureDto
        {
            QualeVexIOTSoilMoistureId = Guid.NewGuid(),
            QualeVexIOTRecordId = record.RecordId,
            QualeVexIOTDeviceDepthId = record.SurfaceDepthId,
            QualeVexIOTDeviceId = record.DeviceId,
            Value = percent,
            FilteredValue = percent
        };
    }
}
