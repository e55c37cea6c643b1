/*
 * Turns a revision of a cropreportfiles row into a version-1 sync object, registered under the
 * table name by the attribute. When the row or the revision is deleted, only the ID is sent.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("cropreportfiles")]
    public class CropReportFile_Sync : IObj_Sync
    {
        public CropReportFile_Sync()
        {
            ObjectName = "cropreportfile";
            ObjectNamePlural = "cropreportfiles";

            LatestVersion = 1;
        }

        override protected Object GetSyncObject(Revision revision)
        {
            // Load clears the ID when no row matches, so it is restored from the revision and the
            // sync object always carries the revision's ID.
            CropReportFile cropreportfile = new CropReportFile(revision.DBInfo, revision.RowID);
            cropreportfile.CropReportFileID = revision.RowID;
            return ToSyncObject(cropreportfile, revision);
        }

        /// <summary>
        /// If either the row or the revision is deleted, only CropReportFileID is copied. Any
        /// exception is swallowed and the method returns null.
        /// </summary>
        public Object ToSyncObject(CropReportFile cropreportfile,Revision revision)
        {
            Object returnvalue = null;
            try
            {
                Obj_CropReportFile_V1 obj = new Obj_CropReportFile_V1();
                obj.CropReportFileID = cropreportfile.CropReportFileID;
                if (cropreportfile.Deleted == false && revision.Deleted == false)
                {
                    obj.FileReferenceID = cropreportfile.FileReferenceID;
                    obj.CropReportID = cropreportfile.CropReportID;
                }
                returnvalue = obj;
            }
            catch
            {
            }
            return returnvalue;
        }
    }
}
