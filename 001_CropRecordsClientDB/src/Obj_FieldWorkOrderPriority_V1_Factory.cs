/*
 * Applies a priority revision received from the server, whose ObjectData holds
 * Obj_FieldWorkOrderPriority_V1 JSON. Both ProcessRevision overloads parse that JSON, convert its
 * text fields to numbers and take Deleted from the revision. The first overload saves through
 * FieldWorkOrderPriority at once. The second only queues a FieldWorkOrderPriority_FastUpdate and
 * its Revision_FastUpdate for a later bulk write. Any exception is caught and returned as a failed
 * result with its text.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_FieldWorkOrderPriority_V1_Factory
    {
        /// <summary>
        /// Process the revision coming from the server<BR></BR>
        /// This one is the straightforward version for testing purposes that calls FieldWorkOrderPriority.Save()
        /// </summary>

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();

            try
            {
                // Null or malformed ObjectData throws here and is reported through the catch.
                Obj_FieldWorkOrderPriority_V1 fieldworkorderpriorityData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderPriority_V1>(revision.ObjectData);

                // The constructor loads any existing row. When there is none, Load clears the key,
                // which is why the key is set again below.
                FieldWorkOrderPriority fieldworkorderpriority = new FieldWorkOrderPriority(revision.DBInfo, fieldworkorderpriorityData.FieldWorkOrderID);

                // Update Properties
                long sortorder = 0;
                // A SortOrder that is not an integer leaves 0, e.g. "abc" or "" both become 0.
                long.TryParse(fieldworkorderpriorityData.SortOrder, out sortorder);
                fieldworkorderpriority.SortOrder = sortorder;

                int priority = 0;
                // Priority uses the same fallback: "1000" gives 1000 (High), while "1.5" gives 0
                // (Normal).
                int.TryParse(fieldworkorderpriorityData.Priority, out priority);
                fieldworkorderpriority.Priority = priority;

                fieldworkorderpriority.PriorityDescription = fieldworkorderpriorityData.PriorityDescription;

                fieldworkorderpriority.FieldWorkOrderID = fieldworkorderpriorityData.FieldWorkOrderID;
                // Deletion comes from the revision, not from the object data.
                fieldworkorderpriority.Deleted = revision.Deleted;


                Revision databaserevision = revision.ToDatabaseRevision(fieldworkorderpriorityData.FieldWorkOrderID, fieldworkorderpriority);
                // The save chooses insert or update by the key set above.
                fieldworkorderpriority.Save(databaserevision);


                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // ex.ToString() puts the exception type, message and stack trace into the error
                // text.
                result.ErrorMessage = "Obj_FieldWorkOrderPriority_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }



            return result;
        }




        /// <summary>
        /// Nothing is written here; the queued entries are written only when the caller processes
        /// the list.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            try
            {
                Obj_FieldWorkOrderPriority_V1 fieldworkorderpriorityData = JsonConvert.DeserializeObject<Obj_FieldWorkOrderPriority_V1>(revision.ObjectData);

                // This path reads nothing from the database, so only the received values are
                // written, replacing any stored row.
                FieldWorkOrderPriority_FastUpdate fieldworkorderpriority = new FieldWorkOrderPriority_FastUpdate();

                // Update Properties
                long sortorder = 0;
                // Same fallback as above: text that is not an integer leaves 0.
                long.TryParse(fieldworkorderpriorityData.SortOrder, out sortorder);
                fieldworkorderpriority.SortOrder = sortorder;

                int priority = 0;
                int.TryParse(fieldworkorderpriorityData.Priority, out priority);
                fieldworkorderpriority.Priority = priority;

                fieldworkorderpriority.PriorityDescription = fieldworkorderpriorityData.PriorityDescription;

                fieldworkorderpriority.FieldWorkOrderID = fieldworkorderpriorityData.FieldWorkOrderID;
                // Deletion again comes from the revision, not from the object data.
                fieldworkorderpriority.Deleted = revision.Deleted;


                // Revision_FastUpdate has multi part creation, but it is the databaserevision
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(fieldworkorderpriorityData.FieldWorkOrderID, fieldworkorderpriority.TableName);

                FastUpdates.Add(fieldworkorderpriority);
                // The row goes into the list ahead of its revision entry.
                FastUpdates.Add(databaserevision);

                result.Success = true;
            }
            catch (System.Exception ex)
            {
                // A failure adds nothing to the list, because both Adds come after every step that
                // can throw.
                result.Success = false;
                result.ErrorMessage = "Obj_FieldWorkOrderPriority_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }



            return result;
        }

    }
}
