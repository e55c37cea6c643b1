/*
 * Converts seed-rate rows to and from the version 1 objects exchanged during sync. Outgoing,
 * FieldWorkOrderSeedRate_Sync loads a row by a revision's ID and builds an
 * Obj_FieldWorkOrderSeedRate_V1, sending only the ID when the row or the revision is deleted.
 * Incoming, Obj_FieldWorkOrderSeedRate_Factory hands each revision to the V1 factory. The V1
 * factory's list-taking ProcessRevision queues a FieldWorkOrderSeedRate_FastUpdate plus a revision
 * record for a later batch write, while the other overload saves straight through
 * FieldWorkOrderSeedRate. Numbers are parsed with the invariant culture and become 0 when they do
 * not parse.
 */
using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

using Newtonsoft.Json;

using System.Collections.Generic;
using System.Globalization;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Builds outgoing version 1 payloads for seed-rate revisions.
    /// </summary>
    [Attribute_SyncObjectName_Revision("fieldworkorderseedrates")]
    public class FieldWorkOrderSeedRate_Sync : IObj_Sync
    {
        public FieldWorkOrderSeedRate_Sync()
        {
            ObjectName = "fieldworkorderseedrate";
            ObjectNamePlural = "fieldworkorderseedrates";
            LatestVersion = 1;
        }

        /// <summary>
        /// Load clears the ID when the row is missing, so the ID is set back to revision.RowID.
        /// This keeps the payload tied to the revision even for a row that no longer exists.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var item = new FieldWorkOrderSeedRate(revision.DBInfo, revision.RowID);
            item.FieldWorkOrderSeedRateID = revision.RowID;
            return ToSyncObject(item, revision);
        }

        /// <summary>
        /// Any exception while building the payload is swallowed and null is returned. For a
        /// deleted row or revision, only FieldWorkOrderSeedRateID is filled and the other fields
        /// keep the defaults of Obj_FieldWorkOrderSeedRate_V1.
        /// </summary>
        public object ToSyncObject(FieldWorkOrderSeedRate fieldworkorderseedrate, Revision revision)
        {
            object record = null;
            try
            {
                var item = new Obj_FieldWorkOrderSeedRate_V1();

                item.FieldWorkOrderSeedRateID = fieldworkorderseedrate.FieldWorkOrderSeedRateID;

                if (!(fieldworkorderseedrate.Deleted) && !(revision.Deleted))
                {
                    // Numbers travel as strings made with the invariant culture; the receiving side
                    // reads them back with double.TryParse.
                    item.TotalRequired = fieldworkorderseedrate.TotalRequired.ToString(CultureInfo.InvariantCulture);
                    item.TotalRequiredUnit = fieldworkorderseedrate.TotalRequiredUnit;
                    // For example, a Rate of 12.5 becomes "12.5" even where the current culture
                    // would write "12,5".
                    item.Rate = fieldworkorderseedrate.Rate.ToString(CultureInfo.InvariantCulture);
                    item.RateUnit = fieldworkorderseedrate.RateUnit;
                    item.FieldWorkOrderID = fieldworkorderseedrate.FieldWorkOrderID;
                    item.FieldWorkOrderSeedRateID = fieldworkorderseedrate.FieldWorkOrderSeedRateID;

                    item.CropPlantingVarietyID = fieldworkorderseedrate.CropPlantingVarietyID;

                    item.CropVarietyID = fieldworkorderseedrate.CropVarietyID;
                    item.CropVarietyName = fieldworkorderseedrate.CropVarietyName;
                }

                record = item;
            }
            catch
            {
            }

            return record;
        }
    }

    /// <summary>
    /// Entry point for received "fieldworkorderseedrate" revisions. Only the batch path is exposed,
    /// and it forwards unchanged to the V1 factory injected through the constructor.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldworkorderseedrate")]
    [SRDISingleton]
    internal class Obj_FieldWorkOrderSeedRate_Factory : IObj_Factory
    {
        private Obj_FieldWorkOrderSeedRate_V1_Factory aps;

        public Obj_FieldWorkOrderSeedRate_Factory(Obj_FieldWorkOrderSeedRate_V1_Factory obj_FieldWorkOrderSeedRate_V1_Factory)
        {
            aps = obj_FieldWorkOrderSeedRate_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return aps.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_FieldWorkOrderSeedRate_V1_Factory
    {
        /// <summary>
        /// Applies a revision immediately: the stored row, or a cleared object when there is none,
        /// is overwritten with the payload and saved with Save(rev), which does not record another
        /// revision. Any exception, including a failed deserialize, comes back as Success false
        /// with the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var results = new ProcessRevisionResult();

            try
            {
                var obj_fieldworkorderseedrate = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSeedRate_V1>(revision.ObjectData);

                // Constructing with the payload's ID loads the current row, so SaveObject then
                // updates it. When no row exists, the object is cleared, and the ID assigned
                // further down leads to an insert.
                var fieldworkorderseedrate = new FieldWorkOrderSeedRate(revision.DBInfo, obj_fieldworkorderseedrate.FieldWorkOrderSeedRateID);

                double totalreq = 0;
                // TryParse leaves 0 when the text is null or not a number. AllowThousands lets
                // "1,250.5" parse as 1250.5.
                double.TryParse(obj_fieldworkorderseedrate.TotalRequired, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out totalreq);
                fieldworkorderseedrate.TotalRequired = totalreq;

                fieldworkorderseedrate.TotalRequiredUnit = obj_fieldworkorderseedrate.TotalRequiredUnit;

                double rate = 0;
                double.TryParse(obj_fieldworkorderseedrate.Rate, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out rate);
                fieldworkorderseedrate.Rate = rate;

                fieldworkorderseedrate.RateUnit = obj_fieldworkorderseedrate.RateUnit;
                fieldworkorderseedrate.FieldWorkOrderID = obj_fieldworkorderseedrate.FieldWorkOrderID;
                fieldworkorderseedrate.FieldWorkOrderSeedRateID = obj_fieldworkorderseedrate.FieldWorkOrderSeedRateID;

                fieldworkorderseedrate.CropPlantingVarietyID = obj_fieldworkorderseedrate.CropPlantingVarietyID;

                fieldworkorderseedrate.CropVarietyID = obj_fieldworkorderseedrate.CropVarietyID;
                fieldworkorderseedrate.CropVarietyName = obj_fieldworkorderseedrate.CropVarietyName;

                // Deleted comes from the revision rather than from the payload.
                fieldworkorderseedrate.Deleted = revision.Deleted;

                Revision rev = revision.ToDatabaseRevision(obj_fieldworkorderseedrate.FieldWorkOrderSeedRateID, fieldworkorderseedrate);

                fieldworkorderseedrate.Save(rev);

                results.Success = true;
            }
            catch (System.Exception ex)
            {
                results.Success = false;
                results.ErrorMessage = ("Obj_FieldWorkOrderSeedRate_V1_Factory.ProcessRevision Failed: " + ex.ToString());
            }

            return results;
        }

        /// <summary>
        /// Batch variant that does not touch the database; the write is left to whoever consumes
        /// FastUpdates. The row goes into the list before its revision record. An exception raised
        /// before the Add calls leaves the list unchanged and returns Success false.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var results = new ProcessRevisionResult();

            try
            {
                Obj_FieldWorkOrderSeedRate_V1 obj_fieldworkorderseedrate = JsonConvert.DeserializeObject<Obj_FieldWorkOrderSeedRate_V1>(revision.ObjectData);

                // Starts from defaults, not from the stored row, so every column comes from the
                // payload and INSERT OR REPLACE writes the whole row.
                var fieldworkorderseedrate = new FieldWorkOrderSeedRate_FastUpdate();


                double totalreq = 0;
                double.TryParse(obj_fieldworkorderseedrate.TotalRequired, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out totalreq);
                fieldworkorderseedrate.TotalRequired = totalreq;
                fieldworkorderseedrate.TotalRequiredUnit = obj_fieldworkorderseedrate.TotalRequiredUnit;

                double rate = 0;
                double.TryParse(obj_fieldworkorderseedrate.Rate, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out rate);
                fieldworkorderseedrate.Rate = rate;

                fieldworkorderseedrate.RateUnit = obj_fieldworkorderseedrate.RateUnit;
                fieldworkorderseedrate.FieldWorkOrderID = obj_fieldworkorderseedrate.FieldWorkOrderID;
                fieldworkorderseedrate.FieldWorkOrderSeedRateID = obj_fieldworkorderseedrate.FieldWorkOrderSeedRateID;

                fieldworkorderseedrate.CropPlantingVarietyID = obj_fieldworkorderseedrate.CropPlantingVarietyID;

                fieldworkorderseedrate.CropVarietyID = obj_fieldworkorderseedrate.CropVarietyID;
                fieldworkorderseedrate.CropVarietyName = obj_fieldworkorderseedrate.CropVarietyName;

                fieldworkorderseedrate.Deleted = revision.Deleted;

                // The revision record takes its table name from the row object, so both queued
                // entries refer to the same table and ID.
                var rev_FastUpdate = revision.ToDatabaseRevisionFast(obj_fieldworkorderseedrate.FieldWorkOrderSeedRateID, fieldworkorderseedrate.TableName);

                FastUpdates.Add(fieldworkorderseedrate);
                FastUpdates.Add(rev_FastUpdate);

                results.Success = true;
            }
            catch (System.Exception ex)
            {
                results.Success = false;
                results.ErrorMessage = ("Obj_FieldWorkOrderSeedRate_V1_Factory.ProcessRevision Failed: " + ex.ToString());
            }

            return results;
        }
    }
}
