/*
 * Applies a version-1 farm summary image revision, received as JSON, to local storage. It either
 * saves the row and its revision at once or queues both as fast-update objects for a batch. Both
 * paths deserialize revision.ObjectData and copy the same eleven fields. Both take Deleted from
 * the revision envelope rather than from the payload. Any exception is caught and reported through
 * ProcessRevisionResult instead of being thrown.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;

namespace CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages
{
	[SRDISingleton]
	internal class Obj_FarmSummaryImage_V1_Factory
    {
        /// <summary>
        /// Writes immediately. The row is built from the user database and the payload id, the
        /// database revision is derived from the same id and row, and Save receives that revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                // A null ObjectData makes DeserializeObject throw. The JSON text null yields a
                // null object that fails on the next line. Both cases land in the catch.
                CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.Obj_FarmSummaryImage_V1 revisionData = JsonConvert.DeserializeObject<CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.Obj_FarmSummaryImage_V1>(revision.ObjectData);
                FarmSummaryImage localRow = new FarmSummaryImage(clientDeviceUser.dbinfo, revisionData.FarmSummaryImageId);
                localRow.FarmSummaryImageId = revisionData.FarmSummaryImageId;
                localRow.FarmId = revisionData.FarmId;
                localRow.CropYear = revisionData.CropYear;
                localRow.SummaryImageType = revisionData.SummaryImageType;
                localRow.SummaryImageName = revisionData.SummaryImageName;
                localRow.SourceDataHash = revisionData.SourceDataHash;
                localRow.SourceDataHashMethod = revisionData.SourceDataHashMethod;
                localRow.SummaryImageFileReferenceId = revisionData.SummaryImageFileReferenceId;
                localRow.ImageDateTicks = revisionData.ImageDateTicks;
                localRow.ShowOnReport = revisionData.ShowOnReport;
                localRow.Description = revisionData.Description;
                // Deleted comes from the revision, not the payload, so a deletion goes through the
                // same save path as an update.
                localRow.Deleted = revision.Deleted;

                Revision dbRevision = revision.ToDatabaseRevision(revisionData.FarmSummaryImageId, localRow);
                localRow.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // ex.ToString() keeps the exception type and stack trace in the message.
                result.ErrorMessage = "Obj_FarmSummaryImage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }

        /// <summary>
        /// Writes nothing itself: the row and its revision are appended to fastUpdates for the
        /// caller to apply, row first and revision second. Field copying must stay in step with the
        /// other overload, or the two paths store different data.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> fastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.Obj_FarmSummaryImage_V1 revisionData = JsonConvert.DeserializeObject<CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.Obj_FarmSummaryImage_V1>(revision.ObjectData);
                FarmSummaryImage_FastUpdate localRow = new FarmSummaryImage_FastUpdate();
                localRow.FarmSummaryImageId = revisionData.FarmSummaryImageId;
                localRow.FarmId = revisionData.FarmId;
                localRow.CropYear = revisionData.CropYear;
                localRow.SummaryImageType = revisionData.SummaryImageType;
                localRow.SummaryImageName = revisionData.SummaryImageName;
                localRow.SourceDataHash = revisionData.SourceDataHash;
                localRow.SourceDataHashMethod = revisionData.SourceDataHashMethod;
                localRow.SummaryImageFileReferenceId = revisionData.SummaryImageFileReferenceId;
                localRow.ImageDateTicks = revisionData.ImageDateTicks;
                localRow.ShowOnReport = revisionData.ShowOnReport;
                localRow.Description = revisionData.Description;
                localRow.Deleted = revision.Deleted;

                // The revision is built before either Add, so a failure here leaves fastUpdates
                // unchanged. The table name comes from the fast-update row.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(revisionData.FarmSummaryImageId, localRow.TableName);
                fastUpdates.Add(localRow);
                fastUpdates.Add(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FarmSummaryImage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return result;
        }
    }
}
