/*
 * Declares a variable-rate summary report: its farm, report date and list of fields, and two
 * lookups. One returns an NPKS pounds-per-acre value for one zone of a field's crop planting,
 * given the calculator, loaders and prescriptions; the other lists a prescription's extended
 * blends.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// A variable-rate summary report.
    /// </summary>
    public interface IVariableRateSummaryReport
    {
        IFarm IFarm { get; set; }
        DateTime ReportDate { get; set; }
        List<IVariableRateSummaryReportField> IVariableRateSummaryReportFields();
        NPKS_lbsPerAcre IGetFieldVrZoneNpksTotal(IField field, Guid cropPlantingID, int npksTotalsCropYear, int zoneNumber, VRMRProductCalculator vrmrProductCalculator, IFertilizer_LazyLoader fertilizerLazyLoader, IBlend_LazyLoader blendLazyLoader, List<IVariableRatePrescription> variableRatePrescriptions);
        List<FertilityPlanCropPlantingBlendExtended> IGetPrescriptionFertilityPlanCropPlantingBlendExtendeds(IVariableRatePrescription prescription);
    }
}
