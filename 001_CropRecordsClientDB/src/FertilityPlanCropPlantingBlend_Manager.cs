/*
 * Pairs each fertility plan crop planting blend with the product it names and returns one extended
 * record per input, in input order. A non-empty BlendID is looked up as a Blend and takes
 * precedence, so FertilizerID is used only when BlendID is empty. An empty ID, or a lookup that
 * finds no stored row, leaves that product null.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FertilityPlanCropPlantingBlend_Manager
    {
        public static List<CropRecordsPCL.Models.FertilityPlanCropPlantingBlendExtended> GetFertilityPlanCropPlantingBlendExtendeds(List<FertilityPlanCropPlantingBlend> fertilityPlanCropPlantingBlends)
        {
            List<CropRecordsPCL.Models.FertilityPlanCropPlantingBlendExtended> retVal = new List<CropRecordsPCL.Models.FertilityPlanCropPlantingBlendExtended>();

            retVal.Clear();
            foreach (FertilityPlanCropPlantingBlend fpcpb in fertilityPlanCropPlantingBlends)
            {
                Blend b = null;
                Fertilizer f = null;

                if (fpcpb.BlendID != Guid.Empty)
                {
                    b = new Blend(fpcpb.DBInfo, fpcpb.BlendID);
                    if (b.ExistsInDatabase == false)
                    {
                        b = null;
                    }
                }
                else if (fpcpb.FertilizerID != Guid.Empty)
                {
                    f = new Fertilizer(fpcpb.DBInfo, fpcpb.FertilizerID);
                    if (f.ExistsInDatabase == false)
                    {
                        f = null;
                    }
                }

                // Either b or f, or both, may be null here, and the record is added in every case,
                // so the output count always equals the input count.
                retVal.Add(new CropRecordsPCL.Models.FertilityPlanCropPlantingBlendExtended(fpcpb, b, f));
            }
            return retVal;
        }
    }
}
