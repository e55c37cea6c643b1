/*
 * Applies a received version 1 field-owner revision. Both overloads deserialize the JSON payload,
 * copy owner values onto a row unless the revision is a deletion, and set the deleted flag from
 * the revision. The first overload loads the current FieldOwner and saves it straight away with a
 * local revision. The second fills a FieldOwner_FastUpdate and appends it, with its revision, to a
 * list written later. Errors end up in ProcessRevisionResult instead of being thrown.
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
    internal class Obj_FieldOwner_V1_Factory
    {
        private ILogger<Obj_FieldOwner_V1_Factory> _logger;

        public Obj_FieldOwner_V1_Factory(ILogger<Obj_FieldOwner_V1_Factory> logger)
        {
            _logger = logger;
        }

        //PROCESS REVISION SLOWER THAN FAST UPDATE
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();


            try
            {
                var obj = JsonConvert.DeserializeObject<Obj_FieldOwner_V1>(revision.ObjectData);

                Field field = new Field(revision.DBInfo, obj.FieldID);


                FieldOwner fieldOwner = new FieldOwner(revision.DBInfo, obj.FieldOwnerID);//load current


                // Load clears the ID when the owner is not stored yet, so it is set again here.
                // SaveObject then finds no row and inserts one under the payload's ID.
                fieldOwner.FieldOwnerID = obj.FieldOwnerID;

                if (!(revision.Deleted))
                {

                    fieldOwner.FieldID = obj.FieldID;
                    fieldOwner.CompanyID = obj.CompanyID;
                    fieldOwner.OwnerName = obj.OwnerName;
                    fieldOwner.Percentage = obj.Percentage;
                }

                // For a deletion the loaded values stay as stored and only the flag changes; the
                // save then writes deleted as 1.
                fieldOwner.Deleted = revision.Deleted;


                Revision localrevision = revision.ToDatabaseRevision(obj.FieldOwnerID, fieldOwner);

                // Save with a revision calls SaveObject(false), so no further local revision is
                // created for this incoming change.
                fieldOwner.Save(localrevision);



                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOwner_V1_Factory.ProcessRevision Failed: " + ex.ToString();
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

                var obj = JsonConvert.DeserializeObject<Obj_FieldOwner_V1>(revision.ObjectData);


                Field field = new Field(revision.DBInfo, obj.FieldID);

                FieldOwner_FastUpdate fieldData = new FieldOwner_FastUpdate();


                fieldData.FieldOwnerID = obj.FieldOwnerID;

                // On a deletion the defaults remain, so INSERT OR REPLACE writes empty Guids, an
                // empty name and a percentage of 0 alongside deleted 1.
                if (!(revision.Deleted))
                {

                    fieldData.FieldID = obj.FieldID;
                    fieldData.CompanyID = obj.CompanyID;
                    fieldData.OwnerName = obj.OwnerName;
                    fieldData.Percentage = obj.Percentage;
                }

                fieldData.Deleted = revision.Deleted;


             

                Revision_FastUpdate localrevision = revision.ToDatabaseRevisionFast(obj.FieldOwnerID, fieldData.TableName);

                // The row goes in first, then its revision, keeping the pair adjacent.
                FastUpdates.Add(fieldData);
                FastUpdates.Add(localrevision);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOwner_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }


            return result;
        }
    }
}
