/*
 * Builds the version 1 sync payload for one variable-rate map report file revision. GetSyncObject
 * loads the row named by the revision's RowID, and ToSyncObject copies it into an
 * Obj_VariableRateMapReportFile_V1. Deleted rows and revisions send only their ID.
 */
namespace CropRecordsClientDB
{
    using CropRecordsPCL.Helper;
    using System.Data.SQLite;
    using CropRecordsPCL.Sync;
    using NLog;


    #region IVariableRateMapReportFile_Sync
    [Attribute_SyncObjectName_Revision("varialberatemapreportfiles")]
    public class VariableRateMapReportFile_Sync : IObj_Sync
    {
        public VariableRateMapReportFile_Sync()
        {
            ObjectName = "varialberatemapreportfile";
            ObjectNamePlural = "varialberatemapreportfiles";
            LatestVersion = 1;
        }



        /// <summary>
        /// Load resets the ID to Guid.Empty when no row matches, so it is set back from the
        /// revision. The payload then still names the row even when the row isn't found locally.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            VariableRateMapReportFile variableratemapreportfileTemp = new VariableRateMapReportFile(revision.DBInfo, revision.RowID);
            variableratemapreportfileTemp.VariableRateMapReportFileID = revision.RowID;
            return ToSyncObject(variableratemapreportfileTemp, revision);
        }

        /// <summary>
        /// The ID is copied first. The other fields are copied only when neither the row nor the
        /// revision is marked deleted, so a deletion carries just its ID. Any exception yields
        /// null.
        /// </summary>
        public object ToSyncObject(VariableRateMapReportFile variableratemapreportfile, Revision revision)
        {
            object robj = null;

            try
            {
                Obj_VariableRateMapReportFile_V1 rtnrow = new Obj_VariableRateMapReportFile_V1();

                rtnrow.VariableRateMapReportFileID = variableratemapreportfile.VariableRateMapReportFileID;

                if (variableratemapreportfile.Deleted == false && revision.Deleted == false)
                {
                    rtnrow.FileReferenceID = variableratemapreportfile.FileReferenceID;
                    rtnrow.VariableRateMapReportID = variableratemapreportfile.VariableRateMapReportID;
                }

                robj = rtnrow;
            }
            catch
            {

            }

            return robj;
        }

    }

    #endregion
}
