/*
 * Turns a stored work order product revision into an Obj_FieldWorkOrderProduct_V1 for outgoing
 * sync. The attribute ties the class to "fieldworkorderproducts", and the constructor sets the
 * object names and LatestVersion 1. GetSyncObject loads the row and passes it to ToSyncObject,
 * which fills in the fields.
 */
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using JalmeDor.Core.Login;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldworkorderproducts")]
    public class FieldWorkOrderProduct_Sync : IObj_Sync
    {
        public FieldWorkOrderProduct_Sync()
        {
            ObjectName = "fieldworkorderproduct";
            ObjectNamePlural = "fieldworkorderproducts";
            LatestVersion = 1;
        }

        /// <summary>
        /// Load clears the id when no row is found, so the id is set again. The outgoing object
        /// then carries the revision's RowID even when no row exists.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            FieldWorkOrderProduct fieldworkorderproduct = new FieldWorkOrderProduct(revision.DBInfo, revision.RowID);
            fieldworkorderproduct.FieldWorkOrderProductID = revision.RowID;
            return ToSyncObject(fieldworkorderproduct, revision);
        }

        public object ToSyncObject(FieldWorkOrderProduct fieldworkorderproduct, Revision revision)
        {
            object obj = null;

            // Any exception is swallowed, and the method then returns null.
            try
            {
                Obj_FieldWorkOrderProduct_V1 objsyncobj = new Obj_FieldWorkOrderProduct_V1();
                objsyncobj.FieldWorkOrderProductID = fieldworkorderproduct.FieldWorkOrderProductID;

                // For a deleted row or a deleted revision, only the id is sent.
                if (fieldworkorderproduct.Deleted || revision.Deleted)
                {
                    // Leave it all as null. (mostly because booleans aren't nullable)
                }
                else
                {
                    objsyncobj.HerbicideID = fieldworkorderproduct.HerbicideID;
                    objsyncobj.Herbicide = fieldworkorderproduct.HerbicideName;
                    objsyncobj.HerbicideGroup = fieldworkorderproduct.HerbicideGroup;
                    objsyncobj.HoursRainfast = fieldworkorderproduct.HoursRainFast;
                    objsyncobj.Notes = fieldworkorderproduct.Notes;
                    objsyncobj.Rate = fieldworkorderproduct.Rate;
                    objsyncobj.RateType = fieldworkorderproduct.RateType;
                    objsyncobj.SortOrder = fieldworkorderproduct.SortOrder;
                    objsyncobj.FieldWorkOrderID = fieldworkorderproduct.FieldWorkOrderID;

                    // "0.#####" keeps at most five decimals and drops trailing zeros: 12.5 gives
                    // "12.5", 1.234567 gives "1.23457", 3 gives "3". The current culture is used
                    // for the format.
                    objsyncobj.TotalQuantityOfProduct = fieldworkorderproduct.TotalQuantityOfProduct.ToString("0.#####");
                    objsyncobj.TotalQuantityUnit = fieldworkorderproduct.TotalQuantityUnit;
                }

                obj = objsyncobj;
            }
            catch
            {

            }

            return obj;
        }

    }
}
