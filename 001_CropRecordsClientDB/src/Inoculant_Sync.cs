/*
 * Connects inoculants to the sync layer. Inoculant_Sync turns the stored row named by a revision
 * into a version-2 payload for sending, and only the ID is filled in when the row or the revision
 * is deleted. Incoming revisions reach Obj_Inoculant_Factory, which picks the version-1 or
 * version-2 handler by ObjectVersion. Each handler deserializes the JSON payload. It then either
 * saves an Inoculant at once, without adding a revision, or queues an Inoculant_FastUpdate
 * followed by a revision record on the caller's list for a later batch write.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using File = System.IO.File;
using Directory = System.IO.Directory;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsClientDB.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("inoculants")]
    public class Inoculant_Sync : IObj_Sync
    {
        public Inoculant_Sync()
        {
            this.ObjectName = "inoculant";
            this.ObjectNamePlural = "inoculants";
            // Matches the Obj_Inoculant_V2 payload that ToSyncObject builds.
            this.LatestVersion = 2;
        }

        /// <summary>
        /// The ID is set again after loading because a failed Load clears InoculantID to
        /// Guid.Empty. This way a row that is missing locally still goes out under the revision's
        /// ID.
        /// </summary>
        protected override object? GetSyncObject(Revision revision)
        {
            Inoculant inoculant = new Inoculant(revision.DBInfo, revision.RowID);
            inoculant.InoculantID = revision.RowID;
            return ToSyncObject(inoculant, revision);
        }

        /// <summary>
        /// The catch is empty, so any exception while building the payload makes this return null.
        /// </summary>
        public object? ToSyncObject(Inoculant inoculant, Revision revision)
        {
            
            object? returnValue = null;
            try
            {
                Obj_Inoculant_V2 obj_Inoculant = new Obj_Inoculant_V2();
                obj_Inoculant.InoculantID = inoculant.InoculantID;


                // For a deleted row or a deleted revision, name, type and rates are left unset on
                // the payload, and only the ID is copied.
                if (!inoculant.Deleted && !revision.Deleted)
                {
                    obj_Inoculant.InoculantName = inoculant.InoculantName;
                    obj_Inoculant.InoculantType = inoculant.InoculantType;
                    obj_Inoculant.StandardRates = inoculant.StandardRates;
                }

                returnValue = obj_Inoculant;
                
            }
            catch
            {

            }
            return returnValue;

        }
    }

    [Attribute_SyncObjectName_Received("inoculant")]
    [SRDISingleton]
    internal class Obj_Inoculant_Factory : IObj_Factory
    {
        private readonly Obj_Inoculant_V1_Factory _Obj_Inoculant_V1_Factory;
        private readonly Obj_Inoculant_V2_Factory _Obj_Inoculant_V2_Factory;
        public Obj_Inoculant_Factory(Obj_Inoculant_V1_Factory obj_Inoculant_V1_Factory,
            Obj_Inoculant_V2_Factory obj_Inoculant_V2_Factory)
        {
            this._Obj_Inoculant_V1_Factory = obj_Inoculant_V1_Factory;
            this._Obj_Inoculant_V2_Factory = obj_Inoculant_V2_Factory;
        }


        /// <summary>
        /// ObjectVersion 1 goes to the V1 handler; every other value, including versions above 2,
        /// goes to V2. Only the batch overloads are called here, so rows are queued on FastUpdates
        /// rather than saved.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return _Obj_Inoculant_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return _Obj_Inoculant_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }

    }


    [SRDISingleton]
    internal class Obj_Inoculant_V1_Factory
    {

        /// <summary>
        /// Applies a version-1 payload straight to the database. Version 1 carries no rates, so the
        /// StandardRates loaded from the existing row are written back unchanged. For a deleted
        /// revision, name and type also keep their stored values and only Deleted changes.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();

            Obj_Inoculant_V1 revObj_Inoculant = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Inoculant_V1>(revision.ObjectData);
            Inoculant existingInoculant = new Inoculant(revision.DBInfo, revObj_Inoculant.InoculantID);
            // Needed because Load clears the ID when no local row exists; the save then inserts a
            // new row under the received ID.
            existingInoculant.InoculantID = revObj_Inoculant.InoculantID;

            if (!revision.Deleted)
            {
                existingInoculant.InoculantName = revObj_Inoculant.InoculantName;
                existingInoculant.InoculantType = revObj_Inoculant.InoculantType;
            }
            existingInoculant.Deleted = revision.Deleted;

            Revision dRevision = revision.ToDatabaseRevision(revObj_Inoculant.InoculantID, existingInoculant);
            // The overload that takes a revision saves with AddRevision false, so no NewRevision
            // call happens here.
            existingInoculant.Save(dRevision);


            return returnValue;
        }
        /// <summary>
        /// Queues the row and its revision for bulk writing instead of saving straight away. The
        /// fast row takes StandardRates from the stored row, so INSERT OR REPLACE keeps any rates
        /// already stored.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();

            Obj_Inoculant_V1 revObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Inoculant_V1>(revision.ObjectData);
            Inoculant_FastUpdate revRow = new Inoculant_FastUpdate();

            revRow.InoculantID = revObj.InoculantID;
            Inoculant existingInoculant = new Inoculant(revision.DBInfo, revObj.InoculantID);
            revRow.StandardRates = existingInoculant.StandardRates;

            if (!revision.Deleted)
            {
                revRow.InoculantName = revObj.InoculantName;
                revRow.InoculantType = revObj.InoculantType;
            }
            // For a deleted revision, name and type stay "" and are stored empty together with
            // deleted = 1.
            revRow.Deleted = revision.Deleted;

            Revision_FastUpdate dRevision = revision.ToDatabaseRevisionFast(revObj.InoculantID, revRow.TableName);

            FastUpdates.Add(revRow);
            FastUpdates.Add(dRevision);

            return returnValue;
        }
    }



    [SRDISingleton]
    internal class Obj_Inoculant_V2_Factory 
    {
        
        /// <summary>
        /// Follows the version-1 direct path, except that name, type and rates all come from the
        /// payload. A deleted revision keeps the stored values and only sets Deleted.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();
            
                Obj_Inoculant_V2 revObj_Inoculant = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Inoculant_V2>(revision.ObjectData);
                Inoculant existingInoculant = new Inoculant(revision.DBInfo, revObj_Inoculant.InoculantID);
                existingInoculant.InoculantID = revObj_Inoculant.InoculantID;

                if (!revision.Deleted)
                {
                    existingInoculant.InoculantName = revObj_Inoculant.InoculantName;
                    existingInoculant.InoculantType = revObj_Inoculant.InoculantType;
                    existingInoculant.StandardRates = revObj_Inoculant.StandardRates;
                }
                existingInoculant.Deleted = revision.Deleted;

                Revision dRevision = revision.ToDatabaseRevision(revObj_Inoculant.InoculantID, existingInoculant);
                existingInoculant.Save(dRevision);
            


            return returnValue;
        }
        /// <summary>
        /// Unlike the version-1 batch path, no existing row is loaded, and every field comes from
        /// the payload. A deleted revision therefore writes empty name, type and rates with deleted
        /// = 1.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();

            Obj_Inoculant_V2 revObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Inoculant_V2>(revision.ObjectData);
            Inoculant_FastUpdate revRow = new Inoculant_FastUpdate();

            revRow.InoculantID = revObj.InoculantID;

            if (!revision.Deleted)
            {
                revRow.InoculantName = revObj.InoculantName;
                revRow.InoculantType = revObj.InoculantType;
                revRow.StandardRates = revObj.StandardRates;
            }
            revRow.Deleted = revision.Deleted;

            Revision_FastUpdate dRevision = revision.ToDatabaseRevisionFast(revObj.InoculantID, revRow.TableName);

            FastUpdates.Add(revRow);
            FastUpdates.Add(dRevision);

            return returnValue;
        }
    }



}
