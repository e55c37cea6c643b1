/*
 * Converts a local map report row into its version 1 sync object. GetSyncObject loads the report
 * named by a revision's RowID and hands it to ToSyncObject. ToSyncObject always copies the report
 * ID, and copies the farm, contact, logo, description, date and report data only when neither the
 * row nor the revision is deleted.
 */
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variableratemapreports"),
    ]
    public class VariableRateMapReport_Sync : IObj_Sync
    {

        #region Constructors

        public VariableRateMapReport_Sync()
        {
            ObjectName = "variableratemapreport";
            ObjectNamePlural = "variableratemapreports";
            LatestVersion = 1;
        }
        #endregion

        #region Methods

        override protected object GetSyncObject(Revision revision)
        {
            VariableRateMapReport variableratemapreport = new VariableRateMapReport
                (revision.DBInfo, revision.RowID);
            // Setting the ID from the revision ensures the sync object is keyed by the revision's
            // RowID.
            variableratemapreport.VariableRateMapReportID = revision.RowID;
            return ToSyncObject(variableratemapreport, revision);
        }

        public object ToSyncObject(VariableRateMapReport variableratemapreport, Revision revision)
        {
            object so = null;
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRateMapReport_V1 o = new CropRecordsPCL.Sync.Obj_VariableRateMapReport_V1();
                o.VariableRateMapReportID = variableratemapreport.VariableRateMapReportID;
                // A deleted report or revision produces an object carrying only its ID.
                if ((!variableratemapreport.Deleted) && (!revision.Deleted))
                {
                    o.FarmContactID = variableratemapreport.FarmContactID;
                    o.LogoFileReferenceID = variableratemapreport.LogoFileReferenceID;
                    o.ReportDataJSON = variableratemapreport.ReportDataJSON;
                    o.Description = variableratemapreport.Description;
                    o.ReportDataVersion = variableratemapreport.ReportDataVersion;
                    o.FarmID = variableratemapreport.FarmID;
                    o.ReportDate = variableratemapreport.ReportDate;
                }
                so = o;
            }
            catch
            {

            }
            // Any exception while building the object is caught, and null is returned.
            return so;
        }

        #endregion
    }
}
