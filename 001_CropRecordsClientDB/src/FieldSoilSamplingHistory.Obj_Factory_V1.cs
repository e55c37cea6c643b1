/*
 * Turns a received revision's JSON into a soil sampling history row in one of two ways. The first
 * overload builds a FieldSoilSamplingHistory and saves it at once, with a database revision made
 * from the received one. The second builds a FieldSoilSamplingHistory_FastUpdate and a
 * Revision_FastUpdate and only appends them to a list. Both copy data fields only for live
 * revisions and always copy the Deleted flag. Both report failure through ProcessRevisionResult
 * instead of throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldSoilSamplingHistory_V1_Factory
    {
        /// <summary>
        /// Immediate-write path: the row is saved inside this call and nothing is queued.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var retError = new ProcessRevisionResult();

            try
            {
                var fieldSoilSamplingHistoryDto = JsonConvert.DeserializeObject<Obj_FieldSoilSamplingHistory_V1>(revision.ObjectData);
                // A JSON payload of "null" deserializes to null. Throwing here sends it to the
                // catch below, so the result reports failure.
                if (fieldSoilSamplingHistoryDto == null)
                {
                    throw new ArgumentNullException(nameof(fieldSoilSamplingHistoryDto), "Deserialized FieldSoilSamplingHistory DTO is null.");
                }

                // The row is keyed by the DTO's ID. For a deleted revision, only this ID and the
                // Deleted flag come from the payload.
                FieldSoilSamplingHistory fieldSoilSamplingHistory = new FieldSoilSamplingHistory(revision.DBInfo, fieldSoilSamplingHistoryDto.FieldSoilSamplingHistoryID);

                if (!revision.Deleted)
                {
                    fieldSoilSamplingHistory.FieldID = fieldSoilSamplingHistoryDto.FieldID;
                    fieldSoilSamplingHistory.PointNumber = fieldSoilSamplingHistoryDto.PointNumber;
                    fieldSoilSamplingHistory.Lat = fieldSoilSamplingHistoryDto.Lat;
                    fieldSoilSamplingHistory.Lon = fieldSoilSamplingHistoryDto.Lon;
                    fieldSoilSamplingHistory.Sampled = fieldSoilSamplingHistoryDto.Sampled;
                    fieldSoilSamplingHistory.DateCreatedTicks = fieldSoilSamplingHistoryDto.DateCreatedTicks;
                    fieldSoilSamplingHistory.Label = fieldSoilSamplingHistoryDto.Label;
                    fieldSoilSamplingHistory.ContactID = fieldSoilSamplingHistoryDto.ContactID;
                }
                fieldSoilSamplingHistory.Deleted = revision.Deleted;

                // The database revision is built for the same ID and row object that Save
                // receives.
                Revision databaseRevision = revision.ToDatabaseRevision(fieldSoilSamplingHistoryDto.FieldSoilSamplingHistoryID, fieldSoilSamplingHistory);

                fieldSoilSamplingHistory.Save(databaseRevision);

                retError.Success = true;
                retError.ErrorMessage = string.Empty;
            }
            catch (Exception ex)
            {
                retError.Success = false;
                // Only ex.Message is kept here; the fast-update overload below keeps the full
                // ex.ToString().
                retError.ErrorMessage = "Error processing FieldSoilSamplingHistory revision: " + ex.Message;
            }

            return retError;
        }

        /// <summary>
        /// Deferred path: nothing touches the database here, and the row and its revision are only
        /// added to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var retError = new ProcessRevisionResult();

            try
            {
                Obj_FieldSoilSamplingHistory_V1 fieldSoilSamplingHistoryDto = JsonConvert.DeserializeObject<Obj_FieldSoilSamplingHistory_V1>(revision.ObjectData);
                if (fieldSoilSamplingHistoryDto == null)
                {
                    throw new ArgumentNullException(nameof(fieldSoilSamplingHistoryDto), "Deserialized FieldSoilSamplingHistory DTO for FastUpdate is null.");
                }

                FieldSoilSamplingHistory_FastUpdate fieldSoilSamplingHistory = new FieldSoilSamplingHistory_FastUpdate { FieldSoilSamplingHistoryID = fieldSoilSamplingHistoryDto.FieldSoilSamplingHistoryID };

                // Payload fields are copied only for a live revision. A deleted one carries the
                // ID, Deleted=true and the FastUpdate defaults, such as PointNumber -1.
                if (!revision.Deleted)
                {
                    fieldSoilSamplingHistory.FieldID = fieldSoilSamplingHistoryDto.FieldID;
                    fieldSoilSamplingHistory.PointNumber = fieldSoilSamplingHistoryDto.PointNumber;
                    fieldSoilSamplingHistory.Lat = fieldSoilSamplingHistoryDto.Lat;
                    fieldSoilSamplingHistory.Lon = fieldSoilSamplingHistoryDto.Lon;
                    fieldSoilSamplingHistory.Sampled = fieldSoilSamplingHistoryDto.Sampled;
                    fieldSoilSamplingHistory.DateCreatedTicks = fieldSoilSamplingHistoryDto.DateCreatedTicks;
                    fieldSoilSamplingHistory.Label = fieldSoilSamplingHistoryDto.Label;
                    fieldSoilSamplingHistory.ContactID = fieldSoilSamplingHistoryDto.ContactID;
                }
                fieldSoilSamplingHistory.Deleted = revision.Deleted;

                // The revision is tagged with the row's TableName, which is
                // "fieldsoilsamplinghistories" unless it has been changed.
                Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(fieldSoilSamplingHistoryDto.FieldSoilSamplingHistoryID, fieldSoilSamplingHistory.TableName);
                // The row and its revision are appended as a pair, row first. If anything above
                // throws, neither is added.
                FastUpdates.Add(fieldSoilSamplingHistory);
                FastUpdates.Add(databaseRevision);

                // Unlike the first overload, ErrorMessage is not set on success and keeps whatever
                // ProcessRevisionResult starts with.
                retError.Success = true;
            }
            catch (Exception ex)
            {
                retError.Success = false;
                retError.ErrorMessage = "Obj_FieldSoilSamplingHistory_V1_Factory.ProcessRevision (FastUpdate) Failed: " + ex.ToString();
            }

            return retError;
        }
    }
}
