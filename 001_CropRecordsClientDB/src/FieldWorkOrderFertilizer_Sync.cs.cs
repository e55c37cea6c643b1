/*
 * Turns a stored field-work-order fertilizer row into the version-1 sync payload for a given
 * revision. When the row or the revision is deleted, only the ID is sent.
 */
using Newtonsoft.Json;
using System.Globalization;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldworkorderfertilizers")]
    public class FieldWorkOrderFertilizer_Sync : IObj_Sync
    {
        public FieldWorkOrderFertilizer_Sync() 
        {
            ObjectName = "fieldworkorderfertilizer";
            ObjectNamePlural = "fieldworkorderfertilizers";
            LatestVersion = 1;
        }

        /// <summary>
        /// The ID is set again after construction because the constructor's Load clears it to
        /// Guid.Empty when no row exists, and the payload must still name the revision's row.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FieldWorkOrderFertilizer fieldworkorderfertilizer = new FieldWorkOrderFertilizer(revision.DBInfo, revision.RowID);
            fieldworkorderfertilizer.FieldWorkOrderFertilizerID = revision.RowID;
            return ToSyncObject(fieldworkorderfertilizer, revision);
        }


        /// <summary>
        /// Any exception during conversion is swallowed, and null is returned.
        /// </summary>
        public object ToSyncObject(FieldWorkOrderFertilizer fieldworkorderfertilizer, Revision revision)
        {
            object returnvalue = null;
            try
            {



                    // The payload's numeric fields are strings, so numbers are formatted with the
                    // invariant culture, which always uses a period as the decimal separator.
                    CropRecordsPCL.Sync.Obj_FieldWorkOrderFertilizer_V1 synobj = new CropRecordsPCL.Sync.Obj_FieldWorkOrderFertilizer_V1();
                    synobj.FieldWorkOrderFertilizerID = fieldworkorderfertilizer.FieldWorkOrderFertilizerID;
                    // If either side is deleted, every field except the ID keeps its default, so a
                    // deletion payload carries no row data.
                    if ((fieldworkorderfertilizer.Deleted == false) && (revision.Deleted == false))
                    {
                        
                        synobj.FertilizerID = fieldworkorderfertilizer.FertilizerID;
                        // Rate uses the invariant culture's default format, but the total is rounded
                        // to five decimals. For example, 12.3456789 is sent as "12.34568".
                        synobj.Rate = fieldworkorderfertilizer.Rate.ToString(CultureInfo.InvariantCulture);
                        synobj.RateUnit = fieldworkorderfertilizer.RateUnit;
                        synobj.SortOrder = fieldworkorderfertilizer.SortOrder;
                        synobj.FieldWorkOrderID = fieldworkorderfertilizer.FieldWorkOrderID;
                        synobj.TotalQuantityOfProduct = fieldworkorderfertilizer.TotalQuantityOfProduct.ToString("0.#####", CultureInfo.InvariantCulture);
                        synobj.TotalQuantityUnit = fieldworkorderfertilizer.TotalQuantityUnit;
                    }

                    returnvalue = synobj;


            }
            catch { }


            return returnvalue;
        }



    }
}
