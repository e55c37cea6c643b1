/*
 * Builds a device's soil profile rows from its soil texture layers and nine sensor depths. The
 * layers are sorted by depth and given to an interpolator, and each sensor depth after the first,
 * shifted by the device offset, is looked up for field capacity, wilting point, porosity and Tau.
 * A surface row is appended last, so nine rows come back.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilProfileFactory
{
    List<IQualeVexIOTSoilProfileProperties> Create
    (
        IQualeVexIOTDeviceProperties device,
        List<IQualeVexIOTDeviceDepthProperties> depths,
        List<QualeVexIOTDeviceSoilTexture.IQualeVexIOTDeviceSoilTextureProperties> textures
    );
}

[SRDITransientAsInterfaces]
public class QualeVexIOTSoilProfileFactory : IQualeVexIOTSoilProfileFactory
{
    public List<IQualeVexIOTSoilProfileProperties> Create
    (
        IQualeVexIOTDeviceProperties device,
        List<IQualeVexIOTDeviceDepthProperties> depths,
        List<QualeVexIOTDeviceSoilTexture.IQualeVexIOTDeviceSoilTextureProperties> textures
    )
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(textures);
        ArgumentNullException.ThrowIfNull(depths);
        // Nine depths are required; depths[0] is skipped below and one surface row is added, so
        // the result also has nine rows.
        if (depths.Count != 9)
        {
            throw new ArgumentOutOfRangeException("depths must contain 9 depths.");
        }

        var result = new List<IQualeVexIOTSoilProfileProperties>();
        var orderedLayers = textures.Select(l => new QualeVexIOTSoilDepthLayer(l)).OrderBy(l => l.Depth).ToList();
        // Converts the centimetre offset to metres, e.g. 20 → 0.2; the 100.0 divisor makes this a
        // floating-point division.
        var depthOffset = device.DepthOffsetCM / 100.0;
        var soilProfileInterpolator = new QualeVexIOTSoilProfileInterpolator(orderedLayers);
        // Starts at index 1, so depths[0] gets no interpolated row.
        for (var i = 1; i < depths.Count; i++)
        {
            var d = depths[i];
            // Lookup depth is the offset plus the depth's Value, e.g. offset 0.2 and Value 0.1
            // look up 0.3.
            var depth = depthOffset + d.Value;
            var soilProfile = soilProfileInterpolator.GetProfileAt(depth);
            var soilProfileRow = new QualeVexIOTSoilProfileDto
            {
                QualeVexIOTDeviceId = device.QualeVexIOTDeviceId,
                Depth = soilProfile.Depth,
                FieldCapacity = soilProfile.FieldCapacity,
                WiltingPoint = soilProfile.WiltingPoint,
                Porosity = soilProfile.Porosity,
                Tau = soilProfile.Tau
            };
            result.Add(soilProfileRow);
        }

        // This is the row built from depths[1], the first one added, whatever its actual depth.
        // The list cannot be empty here, because the loop always adds eight rows.
        var deepestDepth = result.First();
        // Depth is half the offset, e.g. 0.2 → 0.1. The soil values are copied from that first
        // row, not interpolated.
        var surfaceRow = new QualeVexIOTSoilProfileDto
        {
            QualeVexIOTDeviceId = device.QualeVexIOTDeviceId,
            Depth = depthOffset / 2,
            FieldCapacity = deepestDepth.FieldCapacity,
            WiltingPoint = deepestDepth.WiltingPoint,
            Porosity = deepestDepth.Porosity,
            Tau = deepestDepth.Tau
        };
        result.Add(surfaceRow);

        return result;
    }
}

public class QualeVexIOTSoilProfileInterpolationResult
{
    public double Depth { get; set; }
    public double FieldCapacity { get; set; }
    public double WiltingPoint { get; set; }
    public double Porosity { get; set; }
    public double Tau { get; set; }
    /// <summary>
    /// Depth is the requested depth, not the layer's own, so a held value still reports where it
    /// was asked for.
    /// </summary>
    public static QualeVexIOTSoilProfileInterpolationResult FromLayer(QualeVexIOTSoilDepthLayer depthLayer,
        double depth)
    {
        var soilProfileInterpolationResult = new QualeVexIOTSoilProfileInterpolationResult
        {
            Depth = depth,
            FieldCapacity = depthLayer.TextureData.FieldCapacity,
            WiltingPoint = depthLayer.TextureData.WiltingPoint,
            Porosity = depthLayer.TextureData.Porosity,
            Tau = depthLayer.TextureData.Tau,
        };
        return soilProfileInterpolationResult;
    }
}

/// <summary>
/// Returns soil properties at any depth. Outside the range of the layers it holds the nearest end
/// layer's values, and inside the range it interpolates linearly between neighbours.
/// </summary>
public class QualeVexIOTSoilProfileInterpolator
{
    private readonly List<QualeVexIOTSoilDepthLayer> _layers;

    public QualeVexIOTSoilProfileInterpolator
    (
        List<QualeVexIOTSoilDepthLayer> layers
    )
    {
        // GetProfileAt relies on ascending order. An empty list is accepted here, but then every
        // lookup throws from First().
        _layers = layers.OrderBy(l => l.Depth).ToList();
    }

    public QualeVexIOTSoilProfileInterpolationResult GetProfileAt(double targetDepth)
    {
        // A target at or before the first layer's depth, or at or past the last layer's depth,
        // takes that end layer's values unchanged.
        if (targetDepth <= _layers.First().Depth)
        {
            return QualeVexIOTSoilProfileInterpolationResult.FromLayer(_layers.First(), targetDepth);
        }

        if (targetDepth >= _layers.Last().Depth)
        {
            return QualeVexIOTSoilProfileInterpolationResult.FromLayer(_layers.Last(), targetDepth);
        }

        // Strictly inside the range, both searches find a layer: lower is the last layer at or
        // before the target, and upper is the first at or after it.
        var lower = _layers.Last(l => l.Depth <= targetDepth);
        var upper = _layers.First(l => l.Depth >= targetDepth);

        // Equal depths mean the target sits exactly on a layer; returning it avoids a zero divisor
        // in InterpolateBetween.
        if (upper.Depth == lower.Depth)
        {
            return QualeVexIOTSoilProfileInterpolationResult.FromLayer(lower, targetDepth);
        }

        return InterpolateBetween(lower, upper, targetDepth);
    }

    private static QualeVexIOTSoilProfileInterpolationResult InterpolateBetween
    (
        QualeVexIOTSoilDepthLayer lower,
        QualeVexIOTSoilDepthLayer upper,
        double targetDepth)
    {
        // Example: layers at 0.1 and 0.3 with a target of 0.15 give a ratio of 0.25, so field
        // capacities 0.30 and 0.40 blend to 0.325.
        var ratio = (targetDepth - lower.Depth) / (upper.Depth - lower.Depth);
        return new QualeVexIOTSoilProfileInterpolationResult
        {
            Depth = targetDepth,
            FieldCapacity = Lerp(lower.TextureData.FieldCapacity, upper.TextureData.FieldCapacity, ratio),
            WiltingPoint = Lerp(lower.TextureData.WiltingPoint, upper.TextureData.WiltingPoint, ratio),
            Porosity = Lerp(lower.TextureData.Porosity, upper.TextureData.Porosity, ratio),
            Tau = Lerp(lower.TextureData.Tau, upper.TextureData.Tau, ratio)
        };
    }

    private static double Lerp(double lower, double upper, double ratio)
    {
        return lower + ((upper - lower) * ratio);
    }
}
