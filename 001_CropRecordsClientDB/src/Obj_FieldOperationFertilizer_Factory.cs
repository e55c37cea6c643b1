/*
 * Applies a received version 1 fieldoperationfertilizer revision to the local database. The
 * registered factory forwards to the list overload of the V1 factory, which parses the JSON
 * payload into a FieldOperationFertilizer_FastUpdate. That overload appends the row and its
 * Revision_FastUpdate to the caller's batch for a later write. The other V1 overload loads the
 * existing row, overlays the received values and saves it at once. Both overloads report failure
 * through ProcessRevisionResult instead of throwing.
 */
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Extensions.Logging;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sends every received revision down the batched V1 path.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldoperationfertilizer")]
    [SRDISingleton]
    internal class Obj_FieldOperationFertilizer_Factory:IObj_Factory
    {
        Obj_FieldOperationFertilizer_V1_Factory ael;
        public Obj_FieldOperationFertilizer_Factory(Obj_FieldOperationFertilizer_V1_Factory obj_FieldOperationFertilizer_V1_Factory)
        {
            ael = obj_FieldOperationFertilizer_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return ael.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

        }
    }

    [SRDISingleton]
    class Obj_FieldOperationFertilizer_V1_Factory
    {
        /// <summary>
        /// Direct path: loads by the received ID, overlays every field and writes immediately.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationFertilizer_V1 obj_FieldOperationFertilizer = JsonConvert.DeserializeObject<Obj_FieldOperationFertilizer_V1>(revision.ObjectData);
                // Constructing with the ID loads any existing row, so a rate that fails to parse
                // keeps the stored value; for a new row it stays 0.
                FieldOperationFertilizer fieldoperationfertilizer = new FieldOperationFertilizer(revision.DBInfo, obj_FieldOperationFertilizer.FieldOperationFertilizerID);

                fieldoperationfertilizer.FertilizerID = obj_FieldOperationFertilizer.FertilizerID;
                fieldoperationfertilizer.FieldWorkOrderFertilizerID = obj_FieldOperationFertilizer.FieldWorkOrderFertilizerID;
                double d_rate = 0;
                // Uses the invariant culture with NumberStyles.Float: "2.5" gives 2.5, while "2,5"
                // or null fails and leaves Rate unchanged.
                if (double.TryParse(obj_FieldOperationFertilizer.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out d_rate))
                {
                    fieldoperationfertilizer.Rate = d_rate;
                }
                fieldoperationfertilizer.RateUnit = obj_FieldOperationFertilizer.RateUnit;
                fieldoperationfertilizer.SortOrder = obj_FieldOperationFertilizer.SortOrder;
                fieldoperationfertilizer.FieldOperationID = obj_FieldOperationFertilizer.FieldOperationID;
                // Set again because Load clears the key when no row exists; without this line
                // SaveObject would generate a new Guid instead of using the sender's ID.
                fieldoperationfertilizer.FieldOperationFertilizerID = obj_FieldOperationFertilizer.FieldOperationFertilizerID;

                fieldoperationfertilizer.Deleted = revision.Deleted;
                Revision databaseRevision = revision.ToDatabaseRevision(obj_FieldOperationFertilizer.FieldOperationFertilizerID, fieldoperationfertilizer);

                // This overload calls SaveObject(false), so NewRevision does not create a second
                // revision.
                fieldoperationfertilizer.Save(databaseRevision);

                


                prr.Success = true;
            }
            catch(System.Exception ex)
            {
                // Any exception, including a payload that fails to deserialize, is returned with
                // its full text instead of propagating.
                prr.Success = false;
                prr.ErrorMessage = "Obj_FieldOperationFertilizer_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return prr;

        }
        /// <summary>
        /// Batched path: nothing is read or written here, and the row and its revision are appended
        /// to FastUpdates for the caller to write.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult prr = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationFertilizer_V1 obj_FieldOperationFertilizer = JsonConvert.DeserializeObject<Obj_FieldOperationFertilizer_V1>(revision.ObjectData);
                // A fresh object starts with Rate 0, so a rate that fails to parse is stored as 0;
                // INSERT OR REPLACE later overwrites the whole row rather than merging with stored
                // values.
                FieldOperationFertilizer_FastUpdate fieldoperationfertilizer = new FieldOperationFertilizer_FastUpdate();

                fieldoperationfertilizer.FieldOperationFertilizerID = obj_FieldOperationFertilizer.FieldOperationFertilizerID;
                fieldoperationfertilizer.FertilizerID = obj_FieldOperationFertilizer.FertilizerID;
                fieldoperationfertilizer.FieldWorkOrderFertilizerID = obj_FieldOperationFertilizer.FieldWorkOrderFertilizerID;
                double d_rate = 0;
                if (double.TryParse(obj_FieldOperationFertilizer.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out d_rate))
                {
                    fieldoperationfertilizer.Rate = d_rate;
                }
                fieldoperationfertilizer.RateUnit = obj_FieldOperationFertilizer.RateUnit;
                fieldoperationfertilizer.SortOrder = obj_FieldOperationFertilizer.SortOrder;
                fieldoperationfertilizer.FieldOperationID = obj_FieldOperationFertilizer.FieldOperationID;

                fieldoperationfertilizer.Deleted = revision.Deleted;
                

                // The fast row carries its table name, so the revision names the same table.
                Revision_FastUpdate rev_FastUpdate = revision.ToDatabaseRevisionFast(obj_FieldOperationFertilizer.FieldOperationFertilizerID, fieldoperationfertilizer.TableName);

                // Two entries per revision, with the row queued ahead of its revision.
                FastUpdates.Add(fieldoperationfertilizer);
                FastUpdates.Add(rev_FastUpdate);

                prr.Success = true;
            }
            catch (System.Exception ex)
            {
                prr.Success = false;
                prr.ErrorMessage = "Obj_FieldOperationFertilizer_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return prr;

        }
    }
}
