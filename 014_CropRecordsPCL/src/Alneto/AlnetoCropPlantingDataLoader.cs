/*
 * Builds the export rows for one crop planting. It loads the planting-level info once and fetches
 * every variable rate prescription for the planting's ID. It then asks the prescription loader for
 * rows from each prescription, passing the date range through, and appends them in prescription
 * order. Every prescription receives the same info object, so all rows from this planting share
 * one instance.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

[SRDISingletonAsInterfaces]
public class AlnetoCropPlantingDataLoader : IAlnetoCropPlantingDataLoader
{
    private readonly IAlnetoCropPlantingInfoLoader _alnetoCropPlantingInfoLoader;
    private readonly IVariableRatePrescriptionAsyncRepository _variableRatePrescriptionAsyncRepository;
    private readonly IAlnetoVariableRatePrescriptionDataLoader _alnetoVariableRatePrescriptionDataLoader;

    public AlnetoCropPlantingDataLoader(IAlnetoCropPlantingInfoLoader alnetoCropPlantingInfoLoader,
        IVariableRatePrescriptionAsyncRepository variableRatePrescriptionAsyncRepository,
        IAlnetoVariableRatePrescriptionDataLoader alnetoVariableRatePrescriptionDataLoader)
    {
        _alnetoCropPlantingInfoLoader = alnetoCropPlantingInfoLoader;
        _variableRatePrescriptionAsyncRepository = variableRatePrescriptionAsyncRepository;
        _alnetoVariableRatePrescriptionDataLoader = alnetoVariableRatePrescriptionDataLoader;
    }

    /// <summary>
    /// Returns an empty list when the planting has no prescriptions, though the planting info is
    /// still loaded first. Prescriptions are awaited one after another, so the rows keep the
    /// repository's order.
    /// </summary>
    public async Task<List<AlnetoDataRow>> LoadAlnetoDataForCropPlanting(ICompany grower, IFarm farm, IField field,
        AlnetoFieldInfo alnetoFieldInfo, ICropPlanting cropPlanting, Helper.DateRange dateRange)
    {
        var alnetoCropPlantingInfo = await _alnetoCropPlantingInfoLoader.Load(farm, field, cropPlanting);
        var vriPrescriptions =
            await _variableRatePrescriptionAsyncRepository.GetForCropPlanting(cropPlanting.CropPlantingID);
        var retval = new List<AlnetoDataRow>();
        foreach (var vriPrescription in vriPrescriptions)
        {
            var alnetoDataRows = await _alnetoVariableRatePrescriptionDataLoader.LoadAlnetoDataForVariableRatePrescription(
                grower, farm, field, alnetoFieldInfo,
                cropPlanting, alnetoCropPlantingInfo, vriPrescription, dateRange);
            retval.AddRange(alnetoDataRows);
        }

        return retval;
    }
}
