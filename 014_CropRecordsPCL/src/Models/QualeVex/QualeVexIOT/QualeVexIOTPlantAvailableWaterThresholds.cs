/*
 * Derives depth-integrated water thresholds for a device from its soil profile layers. Paw sums
 * field capacity minus wilting point, times each layer's thickness. Raw is half of that amount and
 * Sws a quarter.
 */
using RenraTec.Models.QualeVex.QualeVexIOT;
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPlantAvailableWaterThresholds
{
    public string QualeVexIOTDeviceId { get; init; }
    public double Paw { get; init; }
    public double Raw { get; init; }
    public double Sws { get; init; }

    public QualeVexIOTPlantAvailableWaterThresholds(IEnumerable<IQualeVexIOTSoilProfileProperties> soilProfileProperties)
    {
        // Order layers top to bottom so the first maps to layer 1
        var layers = soilProfileProperties.OrderBy(p => p.Depth).ToList();
        // Must run before First(), which would otherwise fail on an empty list.
        if (layers.Count == 0)
        {
            throw new ArgumentException("Profile must contain at least one layer", nameof(soilProfileProperties));
        }

        // The device id is taken from the shallowest layer; the other layers' ids are not
        // compared.
        QualeVexIOTDeviceId = layers.First().QualeVexIOTDeviceId;

        double totalPaw = 0;
        double totalRaw = 0;
        double totalSws = 0;

        foreach (var layer in layers)
        {
            var layerThicknessMeters = QualeVexIOTSoilDepthUtilities.GetLayerThickness(layer.Depth);
            var pawPerUnit = layer.FieldCapacity - layer.WiltingPoint; // m3/m3
            // Example: field capacity 0.30 and wilting point 0.10 give 0.20 per unit, with Raw
            // 0.10 and Sws 0.05, before multiplying by thickness.
            var rawPerUnit = pawPerUnit / 2.0;
            var swsPerUnit = pawPerUnit / 4.0;

            totalPaw += pawPerUnit * layerThicknessMeters;
            totalRaw += rawPerUnit * layerThicknessMeters;
            totalSws += swsPerUnit * layerThicknessMeters;
        }

        Paw = totalPaw;
        Raw = totalRaw;
        Sws = totalSws;
    }
}
