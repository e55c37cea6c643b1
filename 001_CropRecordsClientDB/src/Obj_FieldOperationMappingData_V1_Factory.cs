/*
 * Applies received version 1 mapping-data revisions for one field operation. The first overload
 * builds a FieldOperationMappingData row from the body's id, copies in LorbeBexName,
 * ElevationSource and the revision's deleted flag, and saves it with a revision derived from the
 * received one. The second builds no database row: it appends a FastUpdate row and its revision
 * record to the caller's list.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperationMappingData;
using CropRecordsPCL.Sync;
using CropRecordsClientDB_Standard.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldOperationMappingData_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                //get the sync object from the JSON string
                var obj_fieldoperationmappingdata_V1 = JsonConvert.DeserializeObject<Obj_FieldOperationMappingData_V1>(revision.ObjectData);

                //setup the new object
                var row = new FieldOperationMappingData(
                    revision.DBInfo,
                    obj_fieldoperationmappingdata_V1.FieldOperationID
                );

                // The body's id is assigned explicitly after construction, so the saved row
                // carries the id from the body.
                row.FieldOperationID = obj_fieldoperationmappingdata_V1.FieldOperationID;
                row.LorbeBexName = obj_fieldoperationmappingdata_V1.LorbeBexName;
                row.ElevationSource = obj_fieldoperationmappingdata_V1.ElevationSource;
                row.Deleted = revision.Deleted;

                Revision databaserevision = revision.ToDatabaseRevision(obj_fieldoperationmappingdata_V1.FieldOperationID, row);

                //saves our new row to the db
                row.Save(databaserevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // Exceptions from parsing or saving are reported through the result with their
                // full text, so the caller can go on to later revisions.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationMappingData_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                //get the sync object from the JSON string
                var obj_fieldoperationmappingdata_V1 = JsonConvert.DeserializeObject<Obj_FieldOperationMappingData_V1>(revision.ObjectData);

                //setup the new object
                var row = new FieldOperationMappingData_FastUpdate();

                row.FieldOperationID = obj_fieldoperationmappingdata_V1.FieldOperationID;
                row.LorbeBexName = obj_fieldoperationmappingdata_V1.LorbeBexName;
                row.ElevationSource = obj_fieldoperationmappingdata_V1.ElevationSource;
                row.Deleted = revision.Deleted;


                // The revision record uses the row's TableName, so both entries refer to the same
                // table.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(obj_fieldoperationmappingdata_V1.FieldOperationID, row.TableName);

                // The row is queued ahead of its revision record, and this method itself runs no
                // database statement.
                FastUpdates.Add(row);
                FastUpdates.Add(databaserevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationMappingData_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
