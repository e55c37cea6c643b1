/*
 * Applies a received version 1 field-map revision to the local database. Both overloads
 * deserialize the JSON payload, copy its values onto a field-map row unless the revision is a
 * deletion, and set the row's deleted flag from the revision. The first overload loads the current
 * row and saves it at once with a local revision built from the incoming one. The second fills a
 * FieldMap_FastUpdate and appends it, followed by its revision, to a list that the caller writes
 * later. Failures are returned in ProcessRevisionResult rather than thrown.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldMap_V1_Factory
    {
        private ILogger<Obj_FieldMap_V1_Factory> _logger;

        public Obj_FieldMap_V1_Factory(ILogger<Obj_FieldMap_V1_Factory> logger)
        {
            _logger = logger;
        }

        //PROCESS REVISION SLOWER THAN FAST UPDATE
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();


            try
            {

                var obj = JsonConvert.DeserializeObject<Obj_FieldMap_V1>(revision.ObjectData);


                Field field = new Field(revision.DBInfo, obj.FieldID);

                FieldMap fieldmap = new FieldMap(revision.DBInfo, obj.FieldMapID);//load current


                // The payload's ID is set explicitly, so the row is saved under it even when no
                // current row was loaded.
                fieldmap.FieldMapID = obj.FieldMapID;

                if (!(revision.Deleted))
                {

                    fieldmap.FieldID = obj.FieldID;
                    fieldmap.FileReferenceID = obj.FileReferenceID;
                    fieldmap.Notes = obj.Notes;
                    // SpecifyKind only relabels the time as UTC without shifting it: 10:00 with
                    // unspecified kind stays 10:00, now marked UTC.
                    fieldmap.DateCreated = DateTime.SpecifyKind(obj.DateCreated, DateTimeKind.Utc);

                }

                // On a deletion the payload values are skipped, so the loaded row keeps its other
                // values and only the flag changes.
                fieldmap.Deleted = revision.Deleted;


                Revision localrevision = revision.ToDatabaseRevision(obj.FieldMapID, fieldmap);

                fieldmap.Save(localrevision);



                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldMap_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }

            return result;
        }



        //following should be much faster
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();


            try
            {

                var obj = JsonConvert.DeserializeObject<Obj_FieldMap_V1>(revision.ObjectData);


                Field field = new Field(revision.DBInfo, obj.FieldID);

                FieldMap_FastUpdate fieldmap = new FieldMap_FastUpdate();


                fieldmap.FieldMapID = obj.FieldMapID;

                if (!(revision.Deleted))
                {

                    fieldmap.FieldID = obj.FieldID;
                    fieldmap.FileReferenceID = obj.FileReferenceID;
                    fieldmap.Notes = obj.Notes;
                    fieldmap.DateCreated = DateTime.SpecifyKind(obj.DateCreated, DateTimeKind.Utc);

                }

                fieldmap.Deleted = revision.Deleted;
                                
                // The revision takes the map's table name so that it refers to the same table as
                // the row.
                Revision_FastUpdate localrevision = revision.ToDatabaseRevisionFast(obj.FieldMapID, fieldmap.TableName);

                // The row is added before its revision, which keeps the pair adjacent in the list.
                FastUpdates.Add(fieldmap);
                FastUpdates.Add(localrevision);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // Unlike the first overload, this one does not log the failure; only the message
                // is returned.
                result.ErrorMessage = "Obj_FieldMap_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

    }

}
