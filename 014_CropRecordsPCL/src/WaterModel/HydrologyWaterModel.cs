namespace CropRecordsPCL.WaterModel;

/// <summary>
/// Soil water characteristics from texture and organic matter (Saxton and Rawls 2006), with the
/// density, gravel and salinity adjustments. Water contents are fractions of volume, conductivity
/// is mm/hr, potentials are kPa.
/// </summary>
public static class HydrologyWaterModel
{
    public static SoilWaterCharacteristics CalcSoilWaterCharacteristics(SoilTextureValues soilTextureValues)
    {
        return CalcSoilWaterCharacteristics(soilTextureValues.SandPercentage, soilTextureValues.ClayPercentage, soilTextureValues.OrganicMatterPercentage,
            soilTextureValues.GravelPercentage, soilTextureValues.DensityFactor, soilTextureValues.SalinityDsPerM);
    }

    /// <summary>
    /// Sand, clay, organic matter and gravel in percent by weight; salinity in dS/m.
    /// </summary>
    public static SoilWaterCharacteristics CalcSoilWaterCharacteristics(double sand__percentage, double clay__percentage, double organicMatter__percentage,
        double gravels__percentage, double densityFactor, double salinity__DsPerM)
    {
        double S = sand__percentage / 100, C = clay__percentage / 100, OM = organicMatter__percentage;

        // Moisture at 1500 kPa (wilting point), 33 kPa (field capacity) and saturation less 33 kPa.
        double theta1500t = -0.024 * S + 0.487 * C + 0.006 * OM + 0.005 * S * OM - 0.013 * C * OM + 0.068 * S * C + 0.031;
        double theta1500 = theta1500t + (0.14 * theta1500t - 0.02);
        double theta33t = -0.251 * S + 0.195 * C + 0.011 * OM + 0.006 * S * OM - 0.027 * C * OM + 0.452 * S * C + 0.299;
        double theta33 = theta33t + (1.283 * theta33t * theta33t - 0.374 * theta33t - 0.015);
        double thetaS33t = 0.278 * S + 0.034 * C + 0.022 * OM - 0.018 * S * OM - 0.027 * C * OM - 0.584 * S * C + 0.078;
        double thetaS33 = thetaS33t + (0.636 * thetaS33t - 0.107);
        double thetaS = theta33 + thetaS33 - 0.097 * S + 0.043;

        // Compaction: the density factor scales the normal matric density.
        double matricDensity = (1 - thetaS) * 2.65 * densityFactor;
        double thetaS_DF = 1 - matricDensity / 2.65;
        double theta33_DF = theta33 - 0.2 * (thetaS - thetaS_DF);

        double B = (Math.Log(1500) - Math.Log(33)) / (Math.Log(theta33_DF) - Math.Log(theta1500));
        double A = Math.Exp(Math.Log(33) + B * Math.Log(theta33_DF));
        double lambda = 1 / B;
        double ks = 1930 * Math.Pow(thetaS_DF - theta33_DF, 3 - lambda);

        // Gravel: weight fraction to volume fraction; it holds no water and slows conductivity.
        double Rw = gravels__percentage / 100;
        double alpha = matricDensity / 2.65;
        double Rv = alpha * Rw / (1 - Rw * (1 - alpha));
        double ksBulk = ks * (1 - Rw) / (1 - Rw * (1 - 3 * alpha / 2));

        var swc = new SoilWaterCharacteristics
        {
            WiltingPoint = theta1500,
            FieldCapacity = theta33_DF,
            Saturation = thetaS_DF,
            AvailableWater = (theta33_DF - theta1500) * (1 - Rv),
            SaturatedHydraulicConductivityFromPaper = ks,
            SaturatedHydraulicConductivityFromProgram = ksBulk,
            MatricBulkDensity = matricDensity,
            AssumedMoistureIfCalculatingMOPOrMP = theta33_DF,
            Texture = SoilTextureCalculator.getTexture(sand__percentage, clay__percentage)
        };

        // Potentials at the assumed moisture: matric from the moisture-tension curve, osmotic
        // from the salinity (36 kPa per dS/m at saturation, rising as the soil dries).
        swc.MatricPotential = A * Math.Pow(swc.AssumedMoistureIfCalculatingMOPOrMP, -B);
        swc.MatricPlusOsmoticPotential = swc.MatricPotential + 36 * salinity__DsPerM * thetaS_DF / swc.AssumedMoistureIfCalculatingMOPOrMP;

        return swc;
    }
}
