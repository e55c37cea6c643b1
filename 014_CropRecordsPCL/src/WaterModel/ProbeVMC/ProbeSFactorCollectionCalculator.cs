/*
 * Estimates a relative soil-water factor S for 10 zones and 4 standard depth layers from point
 * soil-moisture sensor readings. CalculateSFactors runs these steps in a fixed order. It cuts the
 * profile into 0.01-deep slices and gives each sensor a depth band. It copies the clamped reading
 * of the sensor covering each slice into that slice. It averages the slices into four bands ending
 * at 0.30, 0.60, 0.90 and 1.20. Finally, it spreads each band's S across zones with a parabola
 * through zone 1 (S 0), the observed zone, and zone 10 (S 1).
 */
using MathNet.Numerics;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.WaterModel.ProbeVMC;

[SRDISingleton]
public class ProbeSFactorCollectionCalculator(ILogger<ProbeSFactorCollectionCalculator> logger) : IProbeVmcCalculator
{
    public SFactorCollection CalculateSFactors(CalculateSFactorCollectionArgs args)
    {
        // Slices are 0.01 deep, so a profile depth of 1.2 gives 120 slices.
        List<SoilProfileLayer> allSoilProfileLayers = InitializeSoilProfileLayers(args.SoilProfileDepth, .01);
        List<WaterSensor> waterSensors = 
            InitializeWaterSensorDepths(args.SoilMoistureSensorDepths, args.VmcValues, args.WiltingPoints, args.FieldCapacities, args.SoilProfileDepth);
        CalculateSoilProfileLayersFromWaterSensors(allSoilProfileLayers, waterSensors);
        var standard4SoilProfileLayers = GetStandard4SoilProfileLayers(allSoilProfileLayers);
        return CalculateSFactorsForSoilProfileLayers(standard4SoilProfileLayers, args.ZoneOfObservation, args.ZoneFactor);
    }

    /// <summary>
    /// Stepping in decimal keeps slice edges exact, so 120 steps of 0.01 end at 1.20 rather than a
    /// drifted binary value. If maxDepth is not a whole number of steps, the last slice runs past
    /// it: 1.205 gives 121 slices, the last spanning 1.20 to 1.21.
    /// </summary>
    private List<SoilProfileLayer> InitializeSoilProfileLayers(double maxDepth, double layerDepth)
    {
        decimal maxDepthDecimal = Convert.ToDecimal(maxDepth);
        decimal layerDepthDecimal = Convert.ToDecimal(layerDepth);

        var soilProfileLayers = new List<SoilProfileLayer>();
        var overAllCounter = 1;
        var topDepth = 0.00m;
        while (topDepth < maxDepthDecimal)
        {
            var soilProfileLayer = new SoilProfileLayer
            {
                LayerNum = overAllCounter,
                TopDepth = topDepth,
                BottomDepth = topDepth + layerDepthDecimal
            };
            soilProfileLayers.Add(soilProfileLayer);
            overAllCounter++;
            topDepth += layerDepthDecimal;
        }
        return soilProfileLayers;
    }

    /// <summary>
    /// Each sensor owns the band from the previous boundary to the midpoint between it and the next
    /// sensor, and the last sensor's band runs down to the profile depth. For example, depths 0.1,
    /// 0.3 and 0.5 in a 1.0 profile give bands 0 to 0.2, 0.2 to 0.4 and 0.4 to 1.0. Depths must be
    /// ascending, and the value lists must be at least as long as the depth list.
    /// </summary>
    private List<WaterSensor> InitializeWaterSensorDepths(List<double> soilMoistureSensorDepths, List<double> vwcs, List<double> wiltingPoints, List<double> fieldCapacities, double soilProfileDepth)
    {
        var soilMoistureSensorDepthsDecimal = soilMoistureSensorDepths.ConvertAll(Convert.ToDecimal);
        decimal soilProfileDepthDecimal = Convert.ToDecimal(soilProfileDepth);

        var waterSensors = new List<WaterSensor>();
        var topDepth = 0.00m;

        for (var i = 0; i < soilMoistureSensorDepthsDecimal.Count; i++)
        {
            var sensorDepth = soilMoistureSensorDepthsDecimal[i];
            var bottomDepth = i >= soilMoistureSensorDepths.Count - 1 ? soilProfileDepthDecimal : (sensorDepth + soilMoistureSensorDepthsDecimal[i+1])/2;

            var waterSensor = new WaterSensor()
            {
                LayerMinDepth = topDepth,
                SensorDepth = sensorDepth,
                LayerMaxDepth = bottomDepth,
                VWC = vwcs[i],
                WiltingPoint = wiltingPoints[i],
                FieldCapacity = fieldCapacities[i]
            };

            waterSensors.Add(waterSensor);

            topDepth = waterSensor.LayerMaxDepth;
        }
        return waterSensors;
    }

    private void CalculateSoilProfileLayersFromWaterSensors(List<SoilProfileLayer> soilProfileLayers, List<WaterSensor> waterSensors)
    {
        foreach (var layer in soilProfileLayers)
        {
            var soilLayerCenterDepth = (layer.TopDepth + layer.BottomDepth)/2;
            // A slice centre lying exactly on a shared boundary goes to the shallower sensor,
            // because FirstOrDefault scans in depth order. A slice with no covering sensor keeps
            // VWC and S at 0.
            var nearestWaterSensor = waterSensors.FirstOrDefault(x => x.LayerMinDepth <= soilLayerCenterDepth && x.LayerMaxDepth >= soilLayerCenterDepth);
            if (nearestWaterSensor is not null)
            {
                // The reading is held 0.01 inside the wilting-to-field-capacity range, so S stays
                // strictly between 0 and 1. This needs field capacity at least 0.02 above wilting
                // point, because double.Clamp throws when its minimum exceeds its maximum.
                var vwc = double.Clamp(nearestWaterSensor.VWC, nearestWaterSensor.WiltingPoint + .01, nearestWaterSensor.FieldCapacity - .01);
                var wiltingPoint = nearestWaterSensor.WiltingPoint;
                var fieldCapacity = nearestWaterSensor.FieldCapacity;

                layer.VWC = vwc;
                // Example: VWC 0.25, wilting point 0.10 and field capacity 0.30 give S = 0.15 /
                // 0.20 = 0.75.
                layer.S = (vwc - wiltingPoint)/(fieldCapacity - wiltingPoint);
            }
        }
    }

    private List<SoilProfileLayer> GetStandard4SoilProfileLayers(List<SoilProfileLayer> allSoilProfileLayers)
    {
        var standardSoilProfileLayers = new List<SoilProfileLayer>();

        var soilProfileLayerBottomDepths = new List<decimal>(4){0.30m, 0.60m, 0.90m, 1.20m};
        var topDepth = 0.0m;
        var newLayerCounter = 1;
        foreach (var bottomDepth in soilProfileLayerBottomDepths)
        {
            // The strict comparisons put a slice from 0.29 to 0.30 only in the first band. Slices
            // below 1.20 are ignored. Uncovered slices with S of 0 are still averaged in.
            var matchingSoilProfileLayers = allSoilProfileLayers.Where(x => x.BottomDepth > topDepth && x.TopDepth < bottomDepth).ToList();
            var newSoilProfileLayer = new SoilProfileLayer
            {
                LayerNum = newLayerCounter,
                TopDepth = topDepth,
                BottomDepth = bottomDepth
            };
            // A band with no slices, such as one deeper than a shallow profile, keeps VWC and S at
            // 0.
            if (matchingSoilProfileLayers.Any())
            {
                newSoilProfileLayer.VWC = matchingSoilProfileLayers.Average(x => x.VWC);
                newSoilProfileLayer.S = matchingSoilProfileLayers.Average(x => x.S);
            }
            standardSoilProfileLayers.Add(newSoilProfileLayer);
            topDepth = newSoilProfileLayer.BottomDepth;
            newLayerCounter++;
        }
        return standardSoilProfileLayers;
    }

    private SFactorCollection CalculateSFactorsForSoilProfileLayers(List<SoilProfileLayer> soilProfileLayers, int zoneOfObservation, double zoneFactor)
    {
        var sFactorCollection = new SFactorCollection();
        var zones = new[] { 1.0, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        foreach (var soilProfileLayer in soilProfileLayers)
        {
            // With three points and order 2 the fit is an exact parabola through them when
            // zoneOfObservation is neither 1 nor 10. The parabola is pinned to S 0 at zone 1 and S
            // 1 at zone 10.
            var xCoordinates = new[] { 1.0, zoneOfObservation, 10 };
            var yCoordinates = new[] { 0.0, soilProfileLayer.S, 1.0 };
            var coeffiecients = Fit.Polynomial(xCoordinates, yCoordinates, 2);
            var results = new double[zones.Length];
            for (var i = 0; i < zones.Length; i++)
            {
                results[i] = EvaluatePolynomial(coeffiecients, zones[i]);
            }
            ClampBetween0and1(results);

            for (var zone = 1; zone <= 10; zone++)
            {
                var observed = soilProfileLayer.S;
                // zoneFactor blends the flat observed S with the curve. For example, with S 0.5,
                // zone 10 and zoneFactor 0.5, the result is 0.5 + 0.5 × (1 − 0.5) = 0.75. A
                // zoneFactor of 0 gives every zone the observed S.
                var zoneFactorScaled = observed + zoneFactor * (results[zone-1] - observed);
                sFactorCollection[zone, soilProfileLayer.LayerNum] = zoneFactorScaled;
            }
        }
        return sFactorCollection;
    }

    /// <summary>
    /// The coefficients are in ascending power order, which is the order Fit.Polynomial returns
    /// them.
    /// </summary>
    private static double EvaluatePolynomial(double[] coefficients, double x)
    {
        double result = 0;

        for (var i = 0; i < coefficients.Length; i++)
        {
            result += coefficients[i] * Math.Pow(x, i);
        }

        return result;
    }

    private void ClampBetween0and1(double[]? arrayToClamp)
    {
        if (arrayToClamp is null) return;

        for (var i = 0; i < arrayToClamp.Length; i++)
        {
            var x = arrayToClamp[i];

            if (x < 0)
            {
                arrayToClamp[i] = 0;
            }
            if (x > 1)
            {
                arrayToClamp[i] = 1;
            }
        }
    }
}
