/*
 * Applies a received "rowspacing" sync revision to the local database. Obj_RowSpacing_Factory
 * carries the received-object name "rowspacing" and hands each revision to the version-1 factory's
 * FastUpdates overload. That overload deserializes the revision's JSON and queues a
 * RowSpacing_FastUpdate plus a revision record for a later batched write. The other overload
 * instead loads the stored RowSpacing row, copies the payload into it and saves it at once. Both
 * overloads catch every exception and report it through ProcessRevisionResult rather than
 * throwing.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("rowspacing")]
    [SRDISingleton]
    internal class Obj_RowSpacing_Factory : IObj_Factory
    {
        /// <summary>
        /// The version-1 handler that every call is forwarded to; it is set once by the
        /// constructor.
        /// </summary>
        Obj_RowSpacing_V1_Factory apo;

        public Obj_RowSpacing_Factory(Obj_RowSpacing_V1_Factory obj_RowSpacing_V1_Factory)
        {
            apo = obj_RowSpacing_V1_Factory;
        }


        /// <summary>
        /// This always calls the FastUpdates overload, so the immediate-save overload of the
        /// version-1 factory is not reached from here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return apo.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_RowSpacing_V1_Factory
    {
        Microsoft.Extensions.Logging.ILogger<Obj_RowSpacing_V1_Factory> _logger;

        public Obj_RowSpacing_V1_Factory(Microsoft.Extensions.Logging.ILogger<Obj_RowSpacing_V1_Factory> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Immediate path: it loads the stored row for the payload's ID, or gets a cleared object
        /// if none exists, then overwrites it from the payload and saves it in one call. On a
        /// deletion only Deleted changes, so the stored field values stay as they were and the save
        /// writes deleted=1 alongside them.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_RowSpacing_V1 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_RowSpacing_V1>(revision.ObjectData);
                RowSpacing rowspacing = new RowSpacing(revision.DBInfo, obj.RowSpacingID);
                rowspacing.RowSpacingID = obj.RowSpacingID;//Needed for new rows         
                if (!revision.Deleted)
                {
                    rowspacing.ParentRowID = obj.ParentRowID;
                    rowspacing.ParentRowType = obj.ParentRowType;
                    rowspacing.CropID = obj.CropID;
                    rowspacing.RowSpacingValue = obj.RowSpacingValue;
                    rowspacing.RowSpacingUnit = obj.RowSpacingUnit;
                }
                rowspacing.Deleted = revision.Deleted;
                Revision newrevision = revision.ToDatabaseRevision(obj.RowSpacingID, rowspacing);
                // Save with a revision argument calls SaveObject(false), so no extra local
                // revision is created for a change that came from sync. Any exception that
                // SaveObject rethrows lands in the catch below.
                rowspacing.Save(newrevision);

                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                // The full exception text, stack trace included, goes into the result as well as
                // the log.
                ret.ErrorMessage = "Obj_RowSpacing_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Batched path: nothing is written here. The row values and the matching
        /// Revision_FastUpdate are appended to FastUpdates, row first, for the caller to execute
        /// later. A null list, null ObjectData or a JSON "null" payload throws inside the try and
        /// is reported as a failure.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            try
            {
                CropRecordsPCL.Sync.Obj_RowSpacing_V1 obj = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_RowSpacing_V1>(revision.ObjectData);                
                RowSpacing_FastUpdate rowspacing_fastupdate_obj = new RowSpacing_FastUpdate();
                rowspacing_fastupdate_obj.RowSpacingID = obj.RowSpacingID;//Needed for new rows                                
                // For a deletion the other fields keep their defaults (Guid.Empty, empty strings,
                // 0). The fast insert is INSERT OR REPLACE, so the stored row's values are
                // replaced by these defaults along with deleted=1, unlike on the immediate path.
                if (!revision.Deleted)
                {
                    rowspacing_fastupdate_obj.ParentRowID = obj.ParentRowID;
                    rowspacing_fastupdate_obj.ParentRowType = obj.ParentRowType;
                    rowspacing_fastupdate_obj.CropID = obj.CropID;
                    rowspacing_fastupdate_obj.RowSpacingValue = obj.RowSpacingValue;
                    rowspacing_fastupdate_obj.RowSpacingUnit = obj.RowSpacingUnit;
                }
                rowspacing_fastupdate_obj.Deleted = revision.Deleted;
                Revision_FastUpdate newrevision = revision.ToDatabaseRevisionFast(obj.RowSpacingID, rowspacing_fastupdate_obj.TableName);
                              
                FastUpdates.Add(rowspacing_fastupdate_obj);                         
                FastUpdates.Add(newrevision);

                ret.Success = true;
            }
            catch (Exception ex)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_RowSpacing_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                _logger.LogError(ex.ToString());
            }
            return ret;
        }

    }
}
