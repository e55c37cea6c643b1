/*
 * Applies a received Obj_FieldWorkOrderProduct_V1 either by saving a FieldWorkOrderProduct
 * directly or by adding a FieldWorkOrderProduct_FastUpdate and its Revision_FastUpdate to a batch
 * list. Both overloads copy the same fields, including SortOrder, and take Deleted from the
 * revision. Any exception becomes a failed result with the exception text.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton()]
    internal class Obj_FieldWorkOrderProduct_V1_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var objsyncobj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderProduct_V1>(revision.ObjectData);

                // If no row exists, Load clears the object, so the incoming id is assigned again
                // further down. Save then finds no row and inserts under that id.
                FieldWorkOrderProduct row = new FieldWorkOrderProduct(revision.DBInfo, objsyncobj.FieldWorkOrderProductID);

                row.HerbicideName = objsyncobj.Herbicide;
                row.HerbicideGroup = objsyncobj.HerbicideGroup;

                row.HerbicideID = objsyncobj.HerbicideID;
                row.HoursRainFast = objsyncobj.HoursRainfast;
                row.Notes = objsyncobj.Notes;
                row.Rate = objsyncobj.Rate;
                row.RateType = objsyncobj.RateType;
                row.SortOrder = objsyncobj.SortOrder;
                row.FieldWorkOrderID = objsyncobj.FieldWorkOrderID;
                row.FieldWorkOrderProductID = objsyncobj.FieldWorkOrderProductID;
                // When the text does not parse, TotalQuantityOfProduct keeps the loaded value, or
                // 0 after a cleared load.
                double tqp = 0;
                if (double.TryParse(objsyncobj.TotalQuantityOfProduct, out tqp))
                {
                    row.TotalQuantityOfProduct = tqp;
                }
                row.TotalQuantityUnit = objsyncobj.TotalQuantityUnit;
                // A deleted revision is written as deleted=1 through Save, so the Update or Create
                // event is raised, not Destroy.
                row.Deleted = revision.Deleted;

                Revision dbRevision = revision.ToDatabaseRevision(objsyncobj.FieldWorkOrderProductID, row);

                // This overload passes false to SaveObject, so the only revision is the one built
                // from the received data.
                row.Save(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldWorkOrderProduct_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }

        /// <summary>
        /// Nothing is written here; the row is written later through FastInsert2, whose INSERT OR
        /// REPLACE covers both new and existing ids.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var objsyncobj = JsonConvert.DeserializeObject<Obj_FieldWorkOrderProduct_V1>(revision.ObjectData);

                FieldWorkOrderProduct_FastUpdate row = new FieldWorkOrderProduct_FastUpdate();
                row.FieldWorkOrderProductID = objsyncobj.FieldWorkOrderProductID;
                row.Herbicide = objsyncobj.Herbicide;
                row.HerbicideGroup = objsyncobj.HerbicideGroup;

                row.HerbicideID = objsyncobj.HerbicideID;
                row.HoursRainFast = objsyncobj.HoursRainfast;
                row.Notes = objsyncobj.Notes;
                row.Rate = objsyncobj.Rate;
                row.RateType = objsyncobj.RateType;
                row.SortOrder = objsyncobj.SortOrder;
                row.FieldWorkOrderID = objsyncobj.FieldWorkOrderID;
                // The field has no initializer, so text that fails to parse, such as null or "",
                // leaves it at 0.
                double tqp = 0;
                if (double.TryParse(objsyncobj.TotalQuantityOfProduct, out tqp))
                {
                    row.TotalQuantityOfProduct = tqp;
                }
                row.TotalQuantityUnit = objsyncobj.TotalQuantityUnit;
                row.Deleted = revision.Deleted;

                // The revision is queued right after its row, keyed by the same id.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(objsyncobj.FieldWorkOrderProductID, row.TableName);

                FastUpdates.Add(row);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldWorkOrderProduct_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }



    }
}
