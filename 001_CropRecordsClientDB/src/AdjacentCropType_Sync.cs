/*
 * Turns a stored adjacent crop type into a version 1 sync object for the revision being sent. A
 * deleted row sends only its ID.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("adjacentcroptypes")]
    public class AdjacentCropType_Sync : IObj_Sync
    {
        public AdjacentCropType_Sync()
        {
            this.ObjectName = "adjacentcroptype";
            this.ObjectNamePlural = "adjacentcroptypes";
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            AdjacentCropType row = new AdjacentCropType(revision.DBInfo, revision.RowID);
            // The ID is set again because Load clears it to Guid.Empty when the row is missing,
            // and the sync object must still carry the revision's ID.
            row.AdjacentCropTypeID = revision.RowID;
            return ToSyncObject(row, revision);
        }

        /// <summary>
        /// Name and SortOrder are copied only when neither the row nor the revision is deleted.
        /// SortOrder is sent as text, so 12345 becomes "12345". Any exception makes the method
        /// return null.
        /// </summary>
        public object ToSyncObject(AdjacentCropType adjacentcroptype, Revision revision)
        {
            object SyncObject = null;
            try
            {
                var Obj = new Obj_AdjacentCropType_V1();
                Obj.AdjacentCropTypeID = adjacentcroptype.AdjacentCropTypeID;
                if (adjacentcroptype.Deleted == false && revision.Deleted == false)
                {
                    Obj.AdjacentCropTypeName = adjacentcroptype.AdjacentCropTypeName;
                    Obj.SortOrder = adjacentcroptype.SortOrder.ToString();
                }
                SyncObject = Obj;
            }
            catch
            {
            }
            return SyncObject;
        }
    }
}
