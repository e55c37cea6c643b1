/*
 * Builds the outgoing sync object for a soil test field area revision, registering the singular
 * and plural object names and version 1 as the latest format.
 */
using System;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("soiltestfieldareas")]
    public class SoilTestFieldArea_Sync : IObj_Sync
    {



        public SoilTestFieldArea_Sync()
        {
            ObjectName = "soiltestfieldarea";
            ObjectNamePlural = "soiltestfieldareas";
            LatestVersion = 1;
        }

        /// <summary>
        /// Loads the row by the revision's RowID, then sets the ID again because a missing row
        /// leaves it cleared to Guid.Empty.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var soiltestfieldarea = new SoilTestFieldArea(revision.DBInfo, revision.RowID);
            soiltestfieldarea.SoilTestFieldAreaID = revision.RowID;
            return ToSyncObject(soiltestfieldarea, revision);
        }

        /// <summary>
        /// Copies only the ID when either the row or the revision is deleted; otherwise it also
        /// copies the name, the obsolete flag and SortOrder as a string, which the receiving
        /// factory parses with long.TryParse. Any exception yields null.
        /// </summary>
        public object ToSyncObject(SoilTestFieldArea soiltestfieldarea, Revision revision)
        {
            object result = null;
            try {
                var soiltestfieldarea_public = new Obj_SoilTestFieldArea_V1();
                soiltestfieldarea_public.SoilTestFieldAreaID = soiltestfieldarea.SoilTestFieldAreaID;
                if (soiltestfieldarea.Deleted == false && revision.Deleted == false)
                {
                    soiltestfieldarea_public.FieldArea = soiltestfieldarea.FieldArea;
                    soiltestfieldarea_public.Obsolete = soiltestfieldarea.Obsolete;
                    soiltestfieldarea_public.SortOrder = soiltestfieldarea.SortOrder.ToString(); 
                }
                result = soiltestfieldarea_public;
            } catch { }
            return result; 

        }
    }
}
