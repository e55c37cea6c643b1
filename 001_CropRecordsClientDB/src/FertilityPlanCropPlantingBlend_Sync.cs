/*
 * Turns a stored fertility plan crop planting blend into the version 2 sync payload for a
 * revision. GetSyncObject loads the row named by the revision and hands it to ToSyncObject.
 * ToSyncObject copies the fields into Obj_FertilityPlanCropPlantingBlend_V2 and writes the numbers
 * as invariant-culture strings.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilityplancropplantingblends")]
    public class FertilityPlanCropPlantingBlend_Sync : IObj_Sync
    {
        public FertilityPlanCropPlantingBlend_Sync()
        {
            ObjectName = "fertilityplancropplantingblend";
            ObjectNamePlural = "fertilityplancropplantingblends";
            LatestVersion = 2;
        }

        protected override object GetSyncObject(Revision revision)
        {
            FertilityPlanCropPlantingBlend obj = new FertilityPlanCropPlantingBlend(revision.DBInfo, revision.RowID);
            // The ID is set from the revision after construction, so the payload names the
            // revision's row even when no stored row was loaded.
            obj.FertilityPlanCropPlantingBlendID = revision.RowID;
            return this.ToSyncObject(obj, revision);
        }

        public object ToSyncObject(FertilityPlanCropPlantingBlend fertilityplancropplantingblend, Revision revision)
        {
            // Stays null if any step below throws, because the empty catch swallows the exception;
            // a partial payload is never returned.
            object retVal = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V2 v1 = new CropRecordsPCL.Sync.Obj_FertilityPlanCropPlantingBlend_V2();
                v1.FertilityPlanCropPlantingBlendID = fertilityplancropplantingblend.FertilityPlanCropPlantingBlendID;
                // When either the row or the revision is marked deleted, only the ID is sent and
                // the other payload fields keep their defaults.
                if (fertilityplancropplantingblend.Deleted == false && revision.Deleted == false)
                {
                    v1.BlendID = fertilityplancropplantingblend.BlendID;
                    v1.FertilizerID = fertilityplancropplantingblend.FertilizerID;
                    v1.ApplicationPeriod = fertilityplancropplantingblend.ApplicationPeriod;
                    // The invariant culture keeps a dot as the decimal separator, so 2.5 becomes
                    // "2.5" on any device locale; the receiving factories parse it back with the
                    // same culture.
                    v1.Rate = fertilityplancropplantingblend.Rate.ToString(CultureInfo.InvariantCulture);
                    v1.RateUnit = fertilityplancropplantingblend.RateUnit;
                    v1.SortOrder = fertilityplancropplantingblend.SortOrder;
                    v1.FertilityPlanCropPlantingID = fertilityplancropplantingblend.FertilityPlanCropPlantingID;
                    // The "0.#####" format keeps at most five decimals and drops trailing zeros,
                    // e.g. 12.5 gives "12.5" and 0.1234567 gives "0.12346", in the invariant culture.
                    v1.TotalQuantityOfProduct = fertilityplancropplantingblend.TotalQuantityOfProduct.ToString("0.#####", CultureInfo.InvariantCulture);
                    v1.TotalQuantityUnit = fertilityplancropplantingblend.TotalQuantityUnit;
                }
                retVal = v1;
            }
            catch
            {
            }
            return retVal;
        }
    }
}
