/*
 * Turns a stored field work order blend into the version 1 sync object sent to other devices.
 * GetSyncObject loads the row named by a revision and hands it to ToSyncObject, which copies the
 * fields into an Obj_FieldWorkOrderBlend_V1.
 */
using System.Globalization;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL;


namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldworkorderblends")]
    public class FieldWorkOrderBlend_Sync : IObj_Sync
    {
        #region constructors
        public FieldWorkOrderBlend_Sync()
        {
            ObjectName = "fieldworkorderblend";
            ObjectNamePlural = "fieldworkorderblends";

            //V1 Original
            LatestVersion = 1;
        }

        #endregion constructors

        #region Get

        protected override object GetSyncObject(Revision revision)
        {
            FieldWorkOrderBlend fieldworkorderblend = new FieldWorkOrderBlend(revision.DBInfo, revision.RowID);
            // Load clears the id when no row is found, so the revision's id is set again to keep
            // it in the outgoing object.
            fieldworkorderblend.FieldWorkOrderBlendID = revision.RowID;
            return ToSyncObject(fieldworkorderblend, revision);
        }

        public object ToSyncObject(FieldWorkOrderBlend fieldworkorderblend, Revision revision)
        {
            object RetVal = null;
            try
            {
                CropRecordsPCL.Sync.Obj_FieldWorkOrderBlend_V1 obj_fieldworkorderblend_v1 = new CropRecordsPCL.Sync.Obj_FieldWorkOrderBlend_V1();
                obj_fieldworkorderblend_v1.FieldWorkOrderBlendID = fieldworkorderblend.FieldWorkOrderBlendID;
                // A deleted row or a delete revision sends only the id and leaves every other
                // field of the sync object unset.
                if ((!fieldworkorderblend.Deleted) &&(!revision.Deleted))
                {
                    obj_fieldworkorderblend_v1.BlendID = fieldworkorderblend.BlendID;
                    // The invariant culture keeps a '.' decimal separator whatever the device
                    // culture is, and the receiving factory's parse relies on that.
                    obj_fieldworkorderblend_v1.Rate = fieldworkorderblend.Rate.ToString(CultureInfo.InvariantCulture);
                    obj_fieldworkorderblend_v1.RateUnit = fieldworkorderblend.RateUnit;
                    obj_fieldworkorderblend_v1.SortOrder = fieldworkorderblend.SortOrder;
                    obj_fieldworkorderblend_v1.FieldWorkOrderID = fieldworkorderblend.FieldWorkOrderID;
                    // Quantity is sent as text with at most five decimal places, so 2.1234567 goes
                    // out as "2.12346". Rate uses the general format instead.
                    obj_fieldworkorderblend_v1.TotalQuantityOfProduct = fieldworkorderblend.TotalQuantityOfProduct.ToString("0.#####", CultureInfo.InvariantCulture);
                    obj_fieldworkorderblend_v1.TotalQuantityUnit = fieldworkorderblend.TotalQuantityUnit;

                }

                RetVal = obj_fieldworkorderblend_v1;
            }
            catch
            {


            }
            // Any exception above is swallowed and leaves RetVal null, so callers receive null
            // rather than a partly filled object.
            return RetVal;
        }
        #endregion
    }
}
