/*
 * Builds the outgoing sync payload for a swat map report field revision, registered under the
 * plural name "swatmapreportfields" at version 1.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("swatmapreportfields")]
    public class SwatMapReportField_Sync : IObj_Sync
    {
        public SwatMapReportField_Sync() : base()
        {
            ObjectName = "swatmapreportfield";
            ObjectNamePlural = "swatmapreportfields";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // Load clears the ID when no row exists, so it is set back to the revision's RowID on
            // the next line. A missing row therefore still yields a payload with the right ID.
            SwatMapReportField obj = new SwatMapReportField(revision.DBInfo,revision.RowID);
            obj.SwatMapReportFieldID = revision.RowID;
            return ToSyncObject(obj, revision);
        }

        /// <summary>
        /// When the row or the revision is deleted, only the field ID is sent. Any exception makes
        /// the method return null.
        /// </summary>
        public object ToSyncObject(SwatMapReportField aircart, Revision revision)
        {
            object o = null;
            try
            {
                Obj_SwatMapReportFields_V1 o_aircart_v1 = new Obj_SwatMapReportFields_V1();
                o_aircart_v1.SwatMapReportFieldID = aircart.SwatMapReportFieldID;
                if (!aircart.Deleted && !revision.Deleted)
                {
                    o_aircart_v1.SwatMapReportID = aircart.SwatMapReportID;
                    o_aircart_v1.SwatMapID = aircart.SwatMapID;
                }
                o = o_aircart_v1;
            }
            catch { }
            return o;
        }

       
    }
}
