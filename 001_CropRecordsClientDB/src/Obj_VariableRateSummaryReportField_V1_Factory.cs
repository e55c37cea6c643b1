/*
 * Turns a synced version-1 revision of a report-field link into local database work. The JSON in
 * revision.ObjectData is deserialized into the V1 object, its values are copied onto a row object,
 * and then one of two things happens. Either the row is saved straight away with a database
 * revision, or the row and a fast revision record are queued on a caller-supplied list for a later
 * batch write. Both paths report their outcome through a ProcessRevisionResult instead of
 * throwing, and both log any exception.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_VariableRateSummaryReportField_V1_Factory
    {
        /// <summary>
        /// Injected logger. Each caught exception is written here in full as well as returned in
        /// the result.
        /// </summary>
        private ILogger<Obj_VariableRateSummaryReportField_V1_Factory> logger;

        public Obj_VariableRateSummaryReportField_V1_Factory(ILogger<Obj_VariableRateSummaryReportField_V1_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Immediate path. The row is constructed with the revision's DBInfo and the link ID,
        /// overwritten with the revision's values, and saved in one call.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_VariableRateSummaryReportField_V1 obj = JsonConvert.DeserializeObject<Obj_VariableRateSummaryReportField_V1>(revision.ObjectData);

                // Create object from revision
                VariableRateSummaryReportField item = new VariableRateSummaryReportField(revision.DBInfo, obj.VariableRateSummaryReportFieldID);
                
                // ####BASE PROPERTIES START
                item.VariableRateSummaryReportFieldID = obj.VariableRateSummaryReportFieldID;
                // ####BASE PROPERTIES END

                if (!revision.Deleted)
                {
                    // ####OBJECT PROPERTIES START
                    item.VariableRateSummaryReportID = obj.VariableRateSummaryReportID;
                    item.FieldID = obj.FieldID;
                    // ####OBJECT PROPERTIES END
                }
                
                // For a deleted revision the two link properties above are skipped, so only the ID
                // and this flag are taken from the revision.
                item.Deleted = revision.Deleted;

                // The database revision is built from the revision for this row's ID and item,
                // then handed to the row's Save.
                Revision databaseRevision = revision.ToDatabaseRevision(obj.VariableRateSummaryReportFieldID, item);
                item.Save(databaseRevision);

                result.Success = true;
                return result;

            }
            catch (Exception ex)
            {
                result.Success = false;
                // ErrorMessage carries ex.ToString(), so the caller gets the exception type,
                // message and stack trace, prefixed with the method name.
                result.ErrorMessage = "Obj_VariableRateSummaryReportField_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
                return result;
            }
        }

        /// <summary>
        /// Batch path. Nothing is written to the database here; the row and its revision record are
        /// appended to FastUpdates for the caller to execute. The list is passed by ref but is only
        /// appended to, never replaced.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_VariableRateSummaryReportField_V1 obj = JsonConvert.DeserializeObject<Obj_VariableRateSummaryReportField_V1>(revision.ObjectData);

                // Create object from revision
                VariableRateSummaryReportField_FastUpdate item = new VariableRateSummaryReportField_FastUpdate();
                
                // ####BASE PROPERTIES START
                item.VariableRateSummaryReportFieldID = obj.VariableRateSummaryReportFieldID;
                // ####BASE PROPERTIES END

                if (!revision.Deleted)
                {
                    // ####OBJECT PROPERTIES START
                    item.VariableRateSummaryReportID = obj.VariableRateSummaryReportID;
                    item.FieldID = obj.FieldID;
                    // ####OBJECT PROPERTIES END
                }
                
                item.Deleted = revision.Deleted;

                // Only the row's table name is passed, so the revision record refers to the row by
                // ID and table rather than by object.
                Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(obj.VariableRateSummaryReportFieldID, item.TableName);

                // The row goes in before its revision record, so each pair sits adjacent in that
                // order. If deserialization or conversion throws, neither entry is added.
                FastUpdates.Add(item);
                FastUpdates.Add(revision_FastUpdate);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateSummaryReportField_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }
            // The success path sets result.Success to true; the catch leaves it false.
            return result;
        }
    }
}
