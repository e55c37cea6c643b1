/*
 * Holds a measurement's name and category strings, both empty by default, plus the connection info
 * and org ID passed to its constructor.
 */
namespace CropRecordsPCL.JohnDeere
{
    public class MJD_FieldOperationMeasurementType
    {
        private JDConnectionInfo connectionInfo;
        private string OrgID = "";
        public string MeasurementName { get; set; } = "";
        public string MeasurementCategory { get; set; } = "";

        public MJD_FieldOperationMeasurementType(JDConnectionInfo connectionInfo, string orgID)
        {
            this.connectionInfo = connectionInfo;
            OrgID = orgID;
        }
    }
}
