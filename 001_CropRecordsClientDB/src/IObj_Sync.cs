/*
 * Serialises one revision for sync as JSON with two parts. "Version" is built from the revision,
 * ObjectName and LatestVersion, and "VersionedObject" is the data returned by the subclass.
 * Subclasses set the name properties and supply GetSyncObject.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsClientDB
{
    public abstract class IObj_Sync
    {
        public string ObjectName { get; protected set; }

        public string ObjectNamePlural { get; protected set; }


        public int LatestVersion { get; protected set; }


        public string GetRevisionJson(Revision revision)
        {
            return CombineRevisionAndData(RevisionManager.RevisionData(revision, ObjectName, LatestVersion), GetSyncObject(revision));
        }



        /// <summary>
        /// Returns the data object that is placed under VersionedObject for this revision.
        /// </summary>
        protected abstract object GetSyncObject(Revision revision);


        string CombineRevisionAndData(object revisionObject, object dataObject)
        {
            return JsonConvert.SerializeObject(new JSONSyncObject() { Version = revisionObject, VersionedObject = dataObject });

        }
    }

}
