/*
 * Applies a synchronisation revision for a 3D map to the client database. Both ProcessRevision
 * overloads parse the revision's ObjectData JSON into an Obj_Map3D_V3 and copy the same set of
 * fields, taking Deleted from the revision rather than from the JSON. The first overload writes at
 * once through a Map3D object together with a database revision record. The second writes nothing
 * itself and instead appends a fast-update row and its revision record to a list supplied by the
 * caller. Each overload returns a new ProcessRevisionResult without setting anything on it.
 */
namespace CropRecordsClientDB
{
    using CropRecordsPCL.Sync;
    using Newtonsoft.Json;

    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Map3Ds_V3_Factory
    {
        /// <summary>
        /// Map3D is constructed with the incoming Map3DID, and then every copied field is
        /// overwritten from the JSON, so the saved map carries the revision's values for all of
        /// those fields.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_Map3D_V3 object_map3d = JsonConvert.DeserializeObject<Obj_Map3D_V3>(revision.ObjectData);

            Map3D map3d = new Map3D(revision.DBInfo, object_map3d.Map3DID);

            // This list of copied fields matches the one in the second overload field for field; a
            // field added to Obj_Map3D_V3 reaches the database on both paths only if it is copied
            // in both places.
            map3d.Map3DID = object_map3d.Map3DID;
            map3d.FieldID = object_map3d.FieldID;
            map3d.FarmContactID = object_map3d.FarmContactID;
            map3d.FileReferenceID1 = object_map3d.FileReferenceID1;
            map3d.FileReferenceID2 = object_map3d.FileReferenceID2;
            map3d.FileReferenceID3 = object_map3d.FileReferenceID3;
            map3d.FileReferenceID4 = object_map3d.FileReferenceID4;
            map3d.FileReferenceID5 = object_map3d.FileReferenceID5;
            map3d.FileReferenceID6 = object_map3d.FileReferenceID6;
            map3d.CropPlantingID = object_map3d.CropPlantingID;
            map3d.Notes = object_map3d.Notes;
            map3d.MapCaption1 = object_map3d.MapCaption1;
            map3d.MapCaption2 = object_map3d.MapCaption2;
            map3d.MapCaption3 = object_map3d.MapCaption3;
            map3d.MapCaption4 = object_map3d.MapCaption4;
            map3d.MapCaption5 = object_map3d.MapCaption5;
            map3d.MapCaption6 = object_map3d.MapCaption6;
            map3d.MapType1 = object_map3d.MapType1;
            map3d.MapType2 = object_map3d.MapType2;
            map3d.MapType3 = object_map3d.MapType3;
            map3d.MapType4 = object_map3d.MapType4;
            map3d.MapType5 = object_map3d.MapType5;
            map3d.MapType6 = object_map3d.MapType6;
            map3d.DateCreatedTicks = object_map3d.DateCreatedTicks;
            map3d.Complete = object_map3d.Complete;
            map3d.Direction = object_map3d.Direction;
            map3d.LegendFileReferenceID1 = object_map3d.LegendFileReferenceID1;
            map3d.LegendFileReferenceID2 = object_map3d.LegendFileReferenceID2;
            map3d.LegendFileReferenceID3 = object_map3d.LegendFileReferenceID3;
            map3d.LegendFileReferenceID4 = object_map3d.LegendFileReferenceID4;
            map3d.LegendFileReferenceID5 = object_map3d.LegendFileReferenceID5;
            map3d.LegendFileReferenceID6 = object_map3d.LegendFileReferenceID6;
            map3d.LegendFileReferenceIDb1 = object_map3d.LegendFileReferenceIDb1;
            map3d.LegendFileReferenceIDb2 = object_map3d.LegendFileReferenceIDb2;
            map3d.LegendFileReferenceIDb3 = object_map3d.LegendFileReferenceIDb3;
            map3d.LegendFileReferenceIDb4 = object_map3d.LegendFileReferenceIDb4;
            map3d.LegendFileReferenceIDb5 = object_map3d.LegendFileReferenceIDb5;
            map3d.LegendFileReferenceIDb6 = object_map3d.LegendFileReferenceIDb6;
            // Deletion comes from the revision envelope, not from the JSON object, while every
            // other field still takes its JSON value.
            map3d.Deleted = revision.Deleted;

            // Save DB Revision Record
            Revision databaseRevision = revision.ToDatabaseRevision(object_map3d.Map3DID, map3d);

            // Save is called last, with the revision record built from the fully populated map.
            map3d.Save(databaseRevision);

            // Return the result
            return result;
        }

        /// <summary>
        /// Does no database work here. The row data goes into a Map3Ds_FastUpdate, and a revision
        /// record from ToDatabaseRevisionFast, keyed by Map3DID and the fast-update row's
        /// TableName, is appended with it to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            Obj_Map3D_V3 object_map3d = JsonConvert.DeserializeObject<Obj_Map3D_V3>(revision.ObjectData);

            // No Map3D object is created on this path; the fast-update row holds only the values
            // taken from the revision.
            Map3Ds_FastUpdate m3 = new Map3Ds_FastUpdate();

            m3.Map3DID = object_map3d.Map3DID;
            m3.FieldID = object_map3d.FieldID;
            m3.FarmContactID = object_map3d.FarmContactID;
            m3.FileReferenceID1 = object_map3d.FileReferenceID1;
            m3.FileReferenceID2 = object_map3d.FileReferenceID2;
            m3.FileReferenceID3 = object_map3d.FileReferenceID3;
            m3.FileReferenceID4 = object_map3d.FileReferenceID4;
            m3.FileReferenceID5 = object_map3d.FileReferenceID5;
            m3.FileReferenceID6 = object_map3d.FileReferenceID6;
            m3.CropPlantingID = object_map3d.CropPlantingID;
            m3.Notes = object_map3d.Notes;
            m3.MapCaption1 = object_map3d.MapCaption1;
            m3.MapCaption2 = object_map3d.MapCaption2;
            m3.MapCaption3 = object_map3d.MapCaption3;
            m3.MapCaption4 = object_map3d.MapCaption4;
            m3.MapCaption5 = object_map3d.MapCaption5;
            m3.MapCaption6 = object_map3d.MapCaption6;
            m3.MapType1 = object_map3d.MapType1;
            m3.MapType2 = object_map3d.MapType2;
            m3.MapType3 = object_map3d.MapType3;
            m3.MapType4 = object_map3d.MapType4;
            m3.MapType5 = object_map3d.MapType5;
            m3.MapType6 = object_map3d.MapType6;
            m3.DateCreatedTicks = object_map3d.DateCreatedTicks;
            m3.Complete = object_map3d.Complete;
            m3.Direction = object_map3d.Direction;
            m3.LegendFileReferenceID1 = object_map3d.LegendFileReferenceID1;
            m3.LegendFileReferenceID2 = object_map3d.LegendFileReferenceID2;
            m3.LegendFileReferenceID3 = object_map3d.LegendFileReferenceID3;
            m3.LegendFileReferenceID4 = object_map3d.LegendFileReferenceID4;
            m3.LegendFileReferenceID5 = object_map3d.LegendFileReferenceID5;
            m3.LegendFileReferenceID6 = object_map3d.LegendFileReferenceID6;
            m3.LegendFileReferenceIDb1 = object_map3d.LegendFileReferenceIDb1;
            m3.LegendFileReferenceIDb2 = object_map3d.LegendFileReferenceIDb2;
            m3.LegendFileReferenceIDb3 = object_map3d.LegendFileReferenceIDb3;
            m3.LegendFileReferenceIDb4 = object_map3d.LegendFileReferenceIDb4;
            m3.LegendFileReferenceIDb5 = object_map3d.LegendFileReferenceIDb5;
            m3.LegendFileReferenceIDb6 = object_map3d.LegendFileReferenceIDb6;
            // As in the first overload, the deleted flag comes from the revision, not from the
            // JSON object.
            m3.Deleted = revision.Deleted;

            // Save DB Revision Record
            Revision_FastUpdate databaseRevision = revision.ToDatabaseRevisionFast(object_map3d.Map3DID, m3.TableName);

            // The data row is appended before its revision record, so the list holds each pair in
            // that order.
            FastUpdates.Add(m3);

            FastUpdates.Add(databaseRevision);

            // Return the result
            return result;
        }
    }
}
