/*
 * Applies a received Obj_FieldOperationProduct_V1 to the local database. One overload loads a
 * FieldOperationProduct, copies the fields in and saves it with a revision built from the incoming
 * one. The other overload writes nothing: it adds a FieldOperationProduct_FastUpdate and a
 * Revision_FastUpdate to a batch list. Both turn any exception into a failed
 * ProcessRevisionResult.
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
    internal class Obj_FieldOperationProduct_V1_Factory
    {

        /// <summary>
        /// The id is set from the object data after construction, so the save targets the incoming
        /// id whatever the constructor found.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var objsyncobj = JsonConvert.DeserializeObject<Obj_FieldOperationProduct_V1>(revision.ObjectData);

                FieldOperationProduct row = new FieldOperationProduct(revision.DBInfo, objsyncobj.FieldOperationProductID);

                row.HerbicideName = objsyncobj.Herbicide;
                row.HerbicideGroup = objsyncobj.HerbicideGroup;

                row.HerbicideID = objsyncobj.HerbicideID;
                row.HoursRainFast = objsyncobj.HoursRainfast;
                row.Notes = objsyncobj.Notes;
                row.Rate = objsyncobj.Rate;
                row.RateType = objsyncobj.RateType;
                row.FieldOperationID = objsyncobj.FieldOperationID;
                row.FieldOperationProductID = objsyncobj.FieldOperationProductID;
                row.FieldWorkOrderProductID = objsyncobj.FieldWorkOrderProductID;
                // When the text does not parse, the row keeps the value it already had.
                double tqp = 0;
                if (double.TryParse(objsyncobj.TotalQuantityOfProduct, out tqp))
                {
                    row.TotalQuantityOfProduct = tqp;
                }
                row.TotalQuantityUnit = objsyncobj.TotalQuantityUnit;
                // Deleted is taken from the revision itself, not from the object data, so a delete
                // is applied through an ordinary save.
                row.Deleted = revision.Deleted;

                // The revision is built from the filled row before Save(Revision) writes it.
                Revision dbRevision = revision.ToDatabaseRevision(objsyncobj.FieldOperationProductID, row);

                row.Save(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationProduct_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }

        /// <summary>
        /// The row is added to the list before its revision, and nothing is written until the
        /// caller processes the list.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var objsyncobj = JsonConvert.DeserializeObject<Obj_FieldOperationProduct_V1>(revision.ObjectData);

                FieldOperationProduct_FastUpdate row = new FieldOperationProduct_FastUpdate();
                row.Herbicide = objsyncobj.Herbicide;
                row.HerbicideGroup = objsyncobj.HerbicideGroup;

                row.HerbicideID = objsyncobj.HerbicideID;
                row.HoursRainFast = objsyncobj.HoursRainfast;
                row.Notes = objsyncobj.Notes;
                row.Rate = objsyncobj.Rate;
                row.RateType = objsyncobj.RateType;
                row.FieldOperationID = objsyncobj.FieldOperationID;
                row.FieldOperationProductID = objsyncobj.FieldOperationProductID;
                row.FieldWorkOrderProductID = objsyncobj.FieldWorkOrderProductID;
                double tqp = 0;
                if (double.TryParse(objsyncobj.TotalQuantityOfProduct, out tqp))
                {
                    row.TotalQuantityOfProduct = tqp;
                }
                row.TotalQuantityUnit = objsyncobj.TotalQuantityUnit;
                row.Deleted = revision.Deleted;

                // The revision is keyed by FieldOperationProductID and by the table name of the
                // queued row.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(objsyncobj.FieldOperationProductID, row.TableName);

                FastUpdates.Add(row);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationProduct_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
