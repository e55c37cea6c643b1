/*
 * Converts crop disease severities to and from the version 1 sync object. CropDiseaseSeverity_Sync
 * builds an outgoing Obj_CropDiseaseSeverity_V1 from the local row named by a revision. Incoming
 * revisions reach Obj_CropDiseaseSeverity_Factory, which hands them to
 * Obj_CropDiseaseSeverity_V1_Factory; that class deserializes the JSON object data and either
 * saves the row at once without a new local revision or queues a fast-update row and its revision
 * record for a batch write.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;


using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    #region Class CropDiseaseSeverity_Sync
    ///<summary>
    ///CropDiseaseSeverity- sync
    ///</summary>
    [Attribute_SyncObjectName_Revision("cropdiseaseseverities")]
    public class CropDiseaseSeverity_Sync: IObj_Sync
    {
        #region Methods - IObj_Sync
        public CropDiseaseSeverity_Sync()
        {
            ObjectName = "cropdiseaseseverity";
            ObjectNamePlural = "cropdiseaseseverities";
            // Version number of the sync object format this class produces.
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var cropdiseaseseveritie = new CropDiseaseSeverity(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row matches, so it is set back to the revision's row ID;
            // a missing row still yields an object carrying the right ID.
            cropdiseaseseveritie.CropDiseaseSeverityID = revision.RowID;
            return ToSyncObject(cropdiseaseseveritie, revision);
        }

        public object ToSyncObject(CropDiseaseSeverity cropdiseaseseverity, Revision revision)
        {
            object result = null;
            try
            {
                var cropdiseaseseveritie = new Obj_CropDiseaseSeverity_V1();
                cropdiseaseseveritie.CropDiseaseSeverityID = cropdiseaseseverity.CropDiseaseSeverityID;

                // When either the row or the revision is deleted, only the ID is sent and the
                // other fields keep their defaults.
                if (!cropdiseaseseverity.Deleted && !revision.Deleted)
                {
                    //If deleted, don't populate object(too large)
                    cropdiseaseseveritie.CropDiseaseID = cropdiseaseseverity.CropDiseaseID;
                    cropdiseaseseveritie.Severity = cropdiseaseseverity.Severity;
                    cropdiseaseseveritie.Obsolete = cropdiseaseseverity.Obsolete;
                    // SortOrder travels as text; the factories parse it back with Int64.TryParse.
                    cropdiseaseseveritie.SortOrder = cropdiseaseseverity.SortOrder.ToString();

                }

                result = cropdiseaseseveritie;
            }
            catch
            {
            }
            // Any exception in the conversion leaves result null, and null is what the caller
            // receives.
            return result;
        }
        #endregion
    }
    #endregion

    #region Class Obj_CropDiseaseSeverity_Factory
    [Attribute_SyncObjectName_Received("cropdiseaseseverity")]
    [SRDISingleton]
    class Obj_CropDiseaseSeverity_Factory : IObj_Factory
    {
        public Obj_CropDiseaseSeverity_Factory(Obj_CropDiseaseSeverity_V1_Factory obj_CropDiseaseSeverity_V1_Factory)
        {
            v1Factory = obj_CropDiseaseSeverity_V1_Factory;
        }



        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) 
        {
            // Every received revision is handed to the V1 factory's batch form, which queues it
            // instead of writing straight away.
            return v1Factory.ProcessRevision( revision, clientDeviceUser, ref FastUpdates); 
        }
        Obj_CropDiseaseSeverity_V1_Factory v1Factory;
    }
    #endregion

    #region Class Obj_CropDiseaseSeverity_V1_Factory

    [SRDISingleton]
    class Obj_CropDiseaseSeverity_V1_Factory
    {  
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_CropDiseaseSeverity_V1 cropdiseaseseverity_sync = JsonConvert.DeserializeObject<Obj_CropDiseaseSeverity_V1>(revision.ObjectData);

            //pull severity object out of DB
            var cropdiseaseseverity = new CropDiseaseSeverity(revision.DBInfo, cropdiseaseseverity_sync.CropDiseaseSeverityID);
            // Set again after the load because Load empties the ID when the row doesn't exist yet,
            // so the save inserts under the received ID.
            cropdiseaseseverity.CropDiseaseSeverityID = cropdiseaseseverity_sync.CropDiseaseSeverityID;
            
            if (!revision.Deleted)
            {
                cropdiseaseseverity.CropDiseaseID= cropdiseaseseverity_sync.CropDiseaseID;
                cropdiseaseseverity.Severity = cropdiseaseseverity_sync.Severity;
           

                Int64 sortOrderLng = 0;
                // Text that doesn't parse gives 0: "42" becomes 42, while "" or "abc" becomes 0.
                Int64.TryParse(cropdiseaseseverity_sync.SortOrder, out sortOrderLng);
                cropdiseaseseverity.SortOrder = sortOrderLng;
                cropdiseaseseverity.SortOrder = sortOrderLng;
                cropdiseaseseverity.Obsolete = cropdiseaseseverity_sync.Obsolete;

            }
            // Deleted comes from the revision; for a deleted revision the other fields keep what
            // Load read from the row.
            cropdiseaseseverity.Deleted = revision.Deleted;

            Revision dbrevision = revision.ToDatabaseRevision(cropdiseaseseverity_sync.CropDiseaseSeverityID, cropdiseaseseverity);
            // This Save overload passes AddRevision false, so applying a received change records
            // no new local revision.
            cropdiseaseseverity.Save(dbrevision);
            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_CropDiseaseSeverity_V1 cropdiseaseseverity_sync = JsonConvert.DeserializeObject<Obj_CropDiseaseSeverity_V1>(revision.ObjectData);

            //create fast update object
            var cropdiseaseseverity = new CropDiseaseSeverity_FastUpdate();
            // No database read is made; for a deleted revision the other fields keep their
            // defaults and INSERT OR REPLACE writes them too, with SortOrder set to the current
            // ticks.
            cropdiseaseseverity.CropDiseaseSeverityID = cropdiseaseseverity_sync.CropDiseaseSeverityID;

            if (!revision.Deleted)
            {
                cropdiseaseseverity.CropDiseaseID = cropdiseaseseverity_sync.CropDiseaseID;
                cropdiseaseseverity.Severity = cropdiseaseseverity_sync.Severity;


                Int64 sortOrderLng = 0;
                Int64.TryParse(cropdiseaseseverity_sync.SortOrder, out sortOrderLng);
                cropdiseaseseverity.SortOrder = sortOrderLng;
                cropdiseaseseverity.SortOrder = sortOrderLng;
                cropdiseaseseverity.Obsolete = cropdiseaseseverity_sync.Obsolete;

            }
            cropdiseaseseverity.Deleted = revision.Deleted;

            var dbrevision = revision.ToDatabaseRevisionFast(cropdiseaseseverity_sync.CropDiseaseSeverityID, cropdiseaseseverity.TableName);
            // The row object is added before its revision record, so the batch holds them next to
            // each other in that order.
            FastUpdates.Add(cropdiseaseseverity);
            FastUpdates.Add(dbrevision);
            return result;
        }
    }
    #endregion

}
