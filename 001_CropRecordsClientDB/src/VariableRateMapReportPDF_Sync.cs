/*
 * Builds the version 1 sync payload for one variable-rate map report PDF revision. GetSyncObject
 * loads the row named by the revision's RowID, and ToSyncObject copies it into an
 * Obj_VariableRateMapReportPDF_V1. Deleted rows and revisions send only their ID, and any
 * exception during the copy yields null.
 */
namespace CropRecordsClientDB
{
    using CropRecordsPCL.Helper;
    using System.Data.SQLite;
    using CropRecordsPCL.Sync;
    using NLog;


    #region IVariableRateMapReportPDF_Sync
    [Attribute_SyncObjectName_Revision("variableratemapreportpdfs")]
    public class VariableRateMapReportPDF_Sync : IObj_Sync
    {
        public VariableRateMapReportPDF_Sync()
        {
            ObjectName = "variableratemapreportpdf";
            ObjectNamePlural = "variableratemapreportpdfs";
            LatestVersion = 1;
        }



        /// <summary>
        /// Load leaves the ID as Guid.Empty when no row matches, so it is set from the revision.
        /// The payload then still identifies the row even when the row isn't found locally.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            VariableRateMapReportPDF variableratemapreportpdfTemp = new VariableRateMapReportPDF(revision.DBInfo, revision.RowID);
            variableratemapreportpdfTemp.VariableRateMapReportPDFID = revision.RowID;
            return ToSyncObject(variableratemapreportpdfTemp, revision);
        }

        /// <summary>
        /// The ID is copied first. The report ID, date, file reference, farm contact and farm are
        /// copied only when neither the row nor the revision is marked deleted, so a deletion
        /// carries just its ID. Any exception yields null.
        /// </summary>
        public object ToSyncObject(VariableRateMapReportPDF sprayreport, Revision revision)
        {
            object robj = null;

            try
            {
                Obj_VariableRateMapReportPDF_V1 rtnrow = new Obj_VariableRateMapReportPDF_V1();

                rtnrow.VariableRateMapReportPDFID = sprayreport.VariableRateMapReportPDFID;

                if (sprayreport.Deleted == false && revision.Deleted == false)
                {
                    rtnrow.VariableRateMapReportID = sprayreport.VariableRateMapReportID;
                    rtnrow.ReportDate = sprayreport.ReportDate;
                    rtnrow.FileReferenceID = sprayreport.FileReferenceID;
                    rtnrow.FarmContactID = sprayreport.FarmContactID;
                    rtnrow.FarmID = sprayreport.FarmID;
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
