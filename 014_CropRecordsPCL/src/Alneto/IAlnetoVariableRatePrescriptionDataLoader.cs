/*
 * Loads rows for one variable rate prescription. Callers pass the whole chain from grower down
 * through field and crop planting, including the field and crop planting info objects already
 * loaded, plus the prescription's properties.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoVariableRatePrescriptionDataLoader
{
    Task<List<AlnetoDataRow>> LoadAlnetoDataForVariableRatePrescription(ICompany grower,
        IFarm farm,
        IField field,
        AlnetoFieldInfo alnetoFieldInfo,
        ICropPlanting cropPlanting,
        AlnetoCropPlantingInfo alnetoCropPlantingInfo,
        IVariableRatePrescriptionProperties variableRatePrescriptionProperties,
        DateRange dateRange);
}
