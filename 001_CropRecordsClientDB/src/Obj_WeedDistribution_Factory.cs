/*
 * Turns a received "weeddistribution" sync revision into a local weed-distribution row. The outer
 * factory is a singleton tagged with the received object name. It gets the V1 factory through its
 * constructor and hands every call to it, along with the caller's fast-update list. The V1 factory
 * deserializes the revision's JSON into the V1 sync object and copies its fields onto one of two
 * targets. One is a database row that saves itself at once. The other is a fast-update row that is
 * appended, with its revision, to the caller's list for a later batched write.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("weeddistribution")]
    class Obj_WeedDistribution_Factory : IObj_Factory
    {
        Obj_WeedDistribution_V1_Factory obj_WeedDistribution_V1_Factory;

        public Obj_WeedDistribution_Factory(Obj_WeedDistribution_V1_Factory obj_WeedDistribution_V1_Factory)
        {
            this.obj_WeedDistribution_V1_Factory = obj_WeedDistribution_V1_Factory;
        }

        /// <summary>
        /// FastUpdates is passed by ref straight through, so the rows the V1 factory appends end up
        /// in the caller's own list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return obj_WeedDistribution_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    class Obj_WeedDistribution_V1_Factory
    {
        /// <summary>
        /// Immediate-write path: it loads any existing row by ID, overwrites it from the payload
        /// and saves it straight away. The returned result is a new ProcessRevisionResult that is
        /// never filled in.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            var weeddistributionsyncobject = JsonConvert.DeserializeObject<Obj_WeedDistribution_V1>(revision.ObjectData);

            // Constructing with an ID loads the stored row. When none exists, Load clears the
            // fields, which is why the ID is assigned again on the next line.
            var weeddistribution = new WeedDistribution(revision.DBInfo, weeddistributionsyncobject.WeedDistributionID);
            weeddistribution.WeedDistributionID = weeddistributionsyncobject.WeedDistributionID;

            // For a deleted revision only the ID and the Deleted flag are set, so the other fields
            // keep whatever was loaded, or their defaults.
            if (!revision.Deleted)
            {
                weeddistribution.Distribution = weeddistributionsyncobject.Distribution;
                long temp = 0;
                // SortOrder arrives as text. If it does not parse, TryParse leaves 0: "42" gives
                // 42, while "abc" or null gives 0.
                long.TryParse(weeddistributionsyncobject.SortOrder, out temp);
                weeddistribution.SortOrder = temp;
                weeddistribution.SortOrder = temp;
                weeddistribution.Obsolete = weeddistributionsyncobject.Obsolete;
            }

            weeddistribution.Deleted = revision.Deleted;
            var rev = revision.ToDatabaseRevision(weeddistributionsyncobject.WeedDistributionID,weeddistribution);
            weeddistribution.Save(rev);

            return prr;
        }
        /// <summary>
        /// Batched path: nothing touches the database here. The row is appended to FastUpdates
        /// first and its revision second.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();

            var weeddistributionsyncobject = JsonConvert.DeserializeObject<Obj_WeedDistribution_V1>(revision.ObjectData);

            // A fresh fast-update row starts with an empty distribution, Obsolete false and
            // SortOrder at the current UTC ticks. A deleted revision therefore carries those
            // defaults, and its insert-or-replace writes them over the stored columns.
            var weeddistribution = new WeedDistribution_FastUpdate();
            weeddistribution.WeedDistributionID = weeddistributionsyncobject.WeedDistributionID;

            if (!revision.Deleted)
            {
                weeddistribution.Distribution = weeddistributionsyncobject.Distribution;
                long temp = 0;
                long.TryParse(weeddistributionsyncobject.SortOrder, out temp);
                weeddistribution.SortOrder = temp;
                weeddistribution.SortOrder = temp;
                weeddistribution.Obsolete = weeddistributionsyncobject.Obsolete;
            }

            weeddistribution.Deleted = revision.Deleted;
            // The revision is built from the ID and the table name only, whereas the immediate
            // path passes the row object itself.
            var rev = revision.ToDatabaseRevisionFast(weeddistributionsyncobject.WeedDistributionID, weeddistribution.TableName);

            FastUpdates.Add(weeddistribution);
            FastUpdates.Add(rev);

            return prr;
        }
    }
}
