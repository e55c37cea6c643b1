/*
 * Applies received sync revisions for a field's variable-rate default prescription to the client
 * database. The routing factory picks a version factory from the revision's ObjectVersion, and
 * that factory deserializes the revision's JSON ObjectData into the matching payload type. Each
 * version factory has two paths. One loads a FieldVRDefault row, copies the payload in and saves
 * it with a database revision at once. The other builds a fast-update row plus a fast-update
 * revision and appends both to a caller-owned list for later application. Both paths catch every
 * exception and return it as a failed ProcessRevisionResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using static System.Net.Mime.MediaTypeNames;


namespace CropRecordsClientDB
{
    /// <summary>
    /// Routes a revision to the V1 or V2 handler, always through their list-building overloads, so
    /// nothing reached from this class writes to the database directly.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldvrdefault")]
    [SRDISingleton]
    class Obj_FieldVRDefault_Factory : IObj_Factory
    {
        Obj_FieldVRDefault_V1_Factory _Obj_FieldVRDefault_V1_Factory;
        private Obj_FieldVRDefault_V2_Factory _Obj_FieldVRDefault_V2_Factory; 

        public Obj_FieldVRDefault_Factory(Obj_FieldVRDefault_V1_Factory obj_FieldVRDefault_V1_Factory, Obj_FieldVRDefault_V2_Factory obj_FieldVRDefault_V2_Factory)
        {
            _Obj_FieldVRDefault_V1_Factory = obj_FieldVRDefault_V1_Factory;
            _Obj_FieldVRDefault_V2_Factory = obj_FieldVRDefault_V2_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            // Only version 1 goes to the V1 factory; every other value, such as 0 or 3, is handed
            // to V2 and deserialized as a V2 payload.
            switch (revision.ObjectVersion)
            {
                case 1:
                    return _Obj_FieldVRDefault_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                default:
                    return _Obj_FieldVRDefault_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

#region "Version Factories"
    /// <summary>
    /// Handles version 1 payloads, which carry no FieldAbbrev.
    /// </summary>
    [SRDISingleton]
    class Obj_FieldVRDefault_V1_Factory
    {
        private ILogger<Obj_FieldVRDefault_V1_Factory> Logger;

        public Obj_FieldVRDefault_V1_Factory(ILogger<Obj_FieldVRDefault_V1_Factory> logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Immediate path: the row comes from the FieldVRDefault constructor given DBInfo and
        /// FieldID, and is saved together with the revision built from it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ret = new ProcessRevisionResult();

            try
            {

                // Malformed ObjectData throws here, and null ObjectData or a null payload fails at
                // the first payload.FieldID read; either way the catch returns Success false.
                var payload = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldVRDefault_V1>(revision.ObjectData);

                FieldVRDefault fieldVRDefault = new FieldVRDefault(revision.DBInfo, payload.FieldID);
                    
                fieldVRDefault.FieldID = payload.FieldID;
                // On delete only FieldID and Deleted are set, and the other columns keep whatever
                // the constructor gave the row.
                if (!revision.Deleted) 
                {
                    fieldVRDefault.MapFileReferenceID = payload.MapFileReferenceID;
                    fieldVRDefault.PrescriptionJson = payload.PrescriptionJson;
                    fieldVRDefault.PrescriptionFormat = payload.PrescriptionFormat;

                }
                fieldVRDefault.Deleted = revision.Deleted;
                // The revision is keyed by FieldID and built from the row, so it has to come after
                // the field assignments above.
                Revision dbRevision = revision.ToDatabaseRevision(payload.FieldID, fieldVRDefault);

                fieldVRDefault.Save(dbRevision);

                ret.Success = true;
            }
            catch (Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_FieldVRDefault_V1_Factory.ProcessRevision Failed: " + e.ToString();
                Logger.LogError(e.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Deferred path: nothing is written here, and the entries appended to FastUpdates are
        /// applied by the caller later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var ret = new ProcessRevisionResult();

            try
            {

                var payload = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldVRDefault_V1>(revision.ObjectData);

                // A fresh object, not built from DBInfo, so on delete the prescription fields stay
                // at the object's defaults.
                FieldVRDefault_FastUpdate fieldVRDefault = new FieldVRDefault_FastUpdate();
                    
                fieldVRDefault.FieldID = payload.FieldID;
                if (!revision.Deleted) 
                {
                    fieldVRDefault.MapFileReferenceID = payload.MapFileReferenceID;
                    fieldVRDefault.PrescriptionJson = payload.PrescriptionJson;
                    fieldVRDefault.PrescriptionFormat = payload.PrescriptionFormat;

                }
                fieldVRDefault.Deleted = revision.Deleted;
                // Both entries are built before either is added, so a failure here leaves the list
                // unchanged. On success the row is added before its revision, so a list of 4 grows
                // to 6.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(payload.FieldID, fieldVRDefault.TableName);
                FastUpdates.Add(fieldVRDefault);
                FastUpdates.Add(dbRevision);

                ret.Success = true;
            }
            catch (Exception e)
            {
                // On this path the failure is returned only in ErrorMessage; no logger call is
                // made.
                ret.Success = false;
                ret.ErrorMessage = "Obj_FieldVRDefault_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return ret;
        }
    }
    /// <summary>
    /// Same handling as V1, plus FieldAbbrev, which is copied only when the revision is not a
    /// delete.
    /// </summary>
    [SRDISingleton]
    class Obj_FieldVRDefault_V2_Factory
    {
        private ILogger<Obj_FieldVRDefault_V2_Factory> Logger;

        public Obj_FieldVRDefault_V2_Factory(ILogger<Obj_FieldVRDefault_V2_Factory> logger)
        {
            Logger = logger;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var ret = new ProcessRevisionResult();

            try
            {

                // This V2 payload type is used for every ObjectVersion other than 1 routed here by
                // the dispatcher.
                var payload = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldVRDefault_V2>(revision.ObjectData);

                FieldVRDefault fieldVRDefault = new FieldVRDefault(revision.DBInfo, payload.FieldID);
                    
                fieldVRDefault.FieldID = payload.FieldID;
                if (!revision.Deleted) 
                {
                    fieldVRDefault.MapFileReferenceID = payload.MapFileReferenceID;
                    fieldVRDefault.PrescriptionJson = payload.PrescriptionJson;
                    fieldVRDefault.PrescriptionFormat = payload.PrescriptionFormat;
                    fieldVRDefault.FieldAbbrev = payload.FieldAbbrev;

                }
                fieldVRDefault.Deleted = revision.Deleted;
                Revision dbRevision = revision.ToDatabaseRevision(payload.FieldID, fieldVRDefault);

                fieldVRDefault.Save(dbRevision);

                ret.Success = true;
            }
            catch (Exception e)
            {
                ret.Success = false;
                ret.ErrorMessage = "Obj_FieldVRDefault_V2_Factory.ProcessRevision Failed: " + e.ToString();
                // The full exception text goes both to the log and into ErrorMessage.
                Logger.LogError(e.ToString());
            }

            return ret;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var ret = new ProcessRevisionResult();

            try
            {

                var payload = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FieldVRDefault_V2>(revision.ObjectData);

                FieldVRDefault_FastUpdate fieldVRDefault = new FieldVRDefault_FastUpdate();
                    
                fieldVRDefault.FieldID = payload.FieldID;
                if (!revision.Deleted) 
                {
                    fieldVRDefault.MapFileReferenceID = payload.MapFileReferenceID;
                    fieldVRDefault.PrescriptionJson = payload.PrescriptionJson;
                    fieldVRDefault.PrescriptionFormat = payload.PrescriptionFormat;
                    fieldVRDefault.FieldAbbrev = payload.FieldAbbrev;

                }
                fieldVRDefault.Deleted = revision.Deleted;
                // Uses the fast row's TableName so the revision names the same table as the row
                // queued just before it.
                Revision_FastUpdate dbRevision = revision.ToDatabaseRevisionFast(payload.FieldID, fieldVRDefault.TableName);
                FastUpdates.Add(fieldVRDefault);
                FastUpdates.Add(dbRevision);

                ret.Success = true;
            }
            catch (Exception e)
            {
                ret.Success = false;
                // As in V1's list path, the exception text is returned but not passed to Logger.
                ret.ErrorMessage = "Obj_FieldVRDefault_V2_Factory.ProcessRevision Failed: " + e.ToString();
            }

            return ret;
        }
    }
#endregion

}
