/*
 * Maps a received seasonal-charge revision, stored in ObjectData as Obj_SeasonalCharge_V1 JSON,
 * onto the local seasonalcharges table. The two-argument ProcessRevision constructs a
 * SeasonalCharge for the payload's ID, which loads the row or keeps that ID when no row is found.
 * It then copies the payload fields over it and calls Save(Revision), which updates the row or
 * inserts it. The FastUpdates overload instead fills a SeasonalCharge_FastUpdate and appends it,
 * followed by a Revision_FastUpdate, to the caller's list. Any exception is turned into a failed
 * ProcessRevisionResult.
 */
using System;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_SeasonalCharge_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                // A malformed payload, or one that parses to null so that reading SeasonalChargeID
                // throws, is caught below and reported as a failure.
                Obj_SeasonalCharge_V1 obj_SeasonalCharge = JsonConvert.DeserializeObject<Obj_SeasonalCharge_V1>(revision.ObjectData);
                // The constructor runs Load. If no row with this ID exists, the object is cleared
                // but keeps the ID, so the later save inserts a row under it instead of creating a
                // new Guid.
                SeasonalCharge seasonalcharge = new SeasonalCharge(revision.DBInfo,  obj_SeasonalCharge.SeasonalChargeID);
                {
                    seasonalcharge.SeasonalChargeID = obj_SeasonalCharge.SeasonalChargeID;
                    seasonalcharge.CompanyID = obj_SeasonalCharge.CompanyID;
                    seasonalcharge.GrowerID = obj_SeasonalCharge.GrowerID;
                    seasonalcharge.Season = obj_SeasonalCharge.Season;
                    seasonalcharge.FarmID = obj_SeasonalCharge.FarmID;
                    seasonalcharge.FieldID = obj_SeasonalCharge.FieldID;
                    seasonalcharge.CropPlantingID = obj_SeasonalCharge.CropPlantingID;
                    seasonalcharge.FieldWorkOrderID = obj_SeasonalCharge.FieldWorkOrderID;
                    seasonalcharge.SeasonalChargeType = obj_SeasonalCharge.SeasonalChargeType;
                    seasonalcharge.SeasonalChargeDetails = obj_SeasonalCharge.SeasonalChargeDetails;
                    seasonalcharge.SeasonalChargeDescription = obj_SeasonalCharge.SeasonalChargeDescription;
                    // The payload's TimeStampTicks replaces the time the object was constructed,
                    // so the stored timestamp is the sender's.
                    seasonalcharge.TimeStampTicks = obj_SeasonalCharge.TimeStampTicks;
                    seasonalcharge.CreatedByContactID = obj_SeasonalCharge.CreatedByContactID;
                    seasonalcharge.SeasonalChargeJson = obj_SeasonalCharge.SeasonalChargeJson;
                    seasonalcharge.NotChargeable = obj_SeasonalCharge.NotChargeable;
                    // Deleted is taken from the revision, not the payload. A delete revision
                    // therefore still rewrites every column and sets deleted to 1.
                    seasonalcharge.Deleted = revision.Deleted;
                }

                Revision NewRevision = revision.ToDatabaseRevision(obj_SeasonalCharge.SeasonalChargeID, seasonalcharge);
                // Save(Revision) runs SaveObject(false), so NewRevision is not called from inside
                // the row. The row checks whether its ID exists and then updates or inserts.
                seasonalcharge.Save(NewRevision);

                Result.Success = true;
            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_SeasonalCharge_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }

        /// <summary>
        /// Deferred path: nothing is written here; the entries are applied later by whoever owns
        /// FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult Result = new ProcessRevisionResult();

            try
            {
                Obj_SeasonalCharge_V1 obj_SeasonalCharge = JsonConvert.DeserializeObject<Obj_SeasonalCharge_V1>(revision.ObjectData);

                SeasonalCharge_FastUpdate seasonalChargefastUpdate = new SeasonalCharge_FastUpdate();
                {
                    seasonalChargefastUpdate.SeasonalChargeID = obj_SeasonalCharge.SeasonalChargeID;
                    seasonalChargefastUpdate.CompanyID = obj_SeasonalCharge.CompanyID;
                    seasonalChargefastUpdate.GrowerID = obj_SeasonalCharge.GrowerID;
                    seasonalChargefastUpdate.Season = obj_SeasonalCharge.Season;
                    seasonalChargefastUpdate.FarmID = obj_SeasonalCharge.FarmID;
                    seasonalChargefastUpdate.FieldID = obj_SeasonalCharge.FieldID;
                    seasonalChargefastUpdate.CropPlantingID = obj_SeasonalCharge.CropPlantingID;
                    seasonalChargefastUpdate.FieldWorkOrderID = obj_SeasonalCharge.FieldWorkOrderID;
                    seasonalChargefastUpdate.SeasonalChargeType = obj_SeasonalCharge.SeasonalChargeType;
                    seasonalChargefastUpdate.SeasonalChargeDetails = obj_SeasonalCharge.SeasonalChargeDetails;
                    seasonalChargefastUpdate.SeasonalChargeDescription = obj_SeasonalCharge.SeasonalChargeDescription;
                    seasonalChargefastUpdate.TimeStampTicks = obj_SeasonalCharge.TimeStampTicks;
                    seasonalChargefastUpdate.CreatedByContactID = obj_SeasonalCharge.CreatedByContactID;
                    seasonalChargefastUpdate.SeasonalChargeJson = obj_SeasonalCharge.SeasonalChargeJson;
                    seasonalChargefastUpdate.NotChargeable = obj_SeasonalCharge.NotChargeable;
                    seasonalChargefastUpdate.Deleted = revision.Deleted;
                }

                // Both entries are built before the first Add, so a parsing or mapping exception
                // leaves the list unchanged. The revision is keyed by SeasonalChargeID and the
                // row's TableName, and it is added after the row.
                Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(obj_SeasonalCharge.SeasonalChargeID, seasonalChargefastUpdate.TableName);
                FastUpdates.Add(seasonalChargefastUpdate);
                FastUpdates.Add(revisionFastUpdate);

                Result.Success = true;

            }
            catch (Exception ex)
            {
                Result.Success = false;
                Result.ErrorMessage = "Obj_SeasonalCharge_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return Result;
        }
    }
}
