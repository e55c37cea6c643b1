/*
 * Decides whether a prescription export uses contour polygons. The public check reads only the
 * export settings' shapefile format. The helpers test each prescription row's controller type,
 * layer interpolation and zone rates, and because they use All, the controller and interpolation
 * checks return true when given no rows.
 */
using CropRecordsPCL.Prescriptions;
using CropRecordsPCL.Helper.VariableRate;
using CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;
using RenraTec.Prescriptions;
using static CropRecordsPCL.SwatConstants.MachineControllers.ShapefileFormats;

namespace CropRecordsPCL.Models.VariableRate.Prescriptions;

public static class VariableRatePrescriptionPolygonStyleDeterminer
{
    /// <summary>
    /// A null format becomes the enum's zero value before the comparison.
    /// </summary>
    public static bool UseContourPolygons(
        PrescriptionExportSettingsDto exportSettings)
    {
        return exportSettings.ShapefileFormat.GetValueOrDefault() == ShapefileFormat.ContourPolygons;
    }

    /// <summary>
    /// True only when the zone rates of all products together contain exactly one zero and at most
    /// one distinct non-zero rate, and products with null or empty rate arrays are skipped.
    /// Example: [0, 50, 50] gives true, while [0, 0, 50], [0, 50, 60] and no rates at all give
    /// false.
    /// </summary>
    private static bool LayerRequiresContourPolygons(
        VRMRProduct[] products)
    {
        var zoneRates = products
            .Where(x => x.ZoneRates != null && x.ZoneRates.Length > 0)
            .Select(x => x.ZoneRates)
            .ToList()
            .SelectMany(x => x)
            .ToList();

        if (zoneRates.Count(x => x == 0) != 1)
        {
            return false;
        }

        return zoneRates
            .Where(x => x != 0)
            .Distinct()
            .ToList()
            .Count <= 1;
    }

    private static bool PrescriptionControllerUsesPolygons(
        IEnumerable<Prescription_Dto> prescriptionRows)
    {
        return prescriptionRows
            .Select(x => x)
            .All(x => MachineControllerExportHelper.ControllerUsesContourPolygon(x.MachineControllerType));
    }

    private static bool PrescriptionIsUninterpolated(
        IEnumerable<Prescription_Dto> prescriptionRows)
    {
        return prescriptionRows
            .SelectMany(x => x.RxLayers) // get layers from all the rxs
            .All(x => x.Interpolated == false); // check if the interpolated value in all rx layers are false
    }

    private static bool PrescriptionLayersUseContourPolygons(
        IEnumerable<Prescription_Dto> prescriptionRows)
    {
        return prescriptionRows
            .Select(x => x.PrescriptionData)
            .All(x => LayerRequiresContourPolygons(x.Products));
    }
}
