/*
 * Converts a local map report prescription row into its version 2 sync object. GetSyncObject loads
 * the row named by a revision's RowID and passes it to ToSyncObject. ToSyncObject always copies
 * the ID, and copies the other fields only when neither the row nor the revision is deleted.
 */
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variableratemapreportprescriptions"),
    ]
    public class VariableRateMapReportPrescription_Sync : IObj_Sync
    {

        #region Constructors

        public VariableRateMapReportPrescription_Sync()
        {
            ObjectName = "variableratemapreportprescription";
            ObjectNamePlural = "variableratemapreportprescriptions";
            // LatestVersion 2 matches the V2 sync object type that ToSyncObject builds.
            LatestVersion = 2;
        }
        #endregion

        #region Methods

        override protected object GetSyncObject(Revision revision)
        {
            VariableRateMapReportPrescription variableratemapreportprescription = new VariableRateMapReportPrescription
                (revision.DBInfo, revision.RowID);
            // The ID is taken from the revision, so the sync object carries the revision's RowID.
            variableratemapreportprescription.VariableRateMapReportPrescriptionID = revision.RowID;
            return ToSyncObject(variableratemapreportprescription, revision);
        }

        public object ToSyncObject(VariableRateMapReportPrescription variableratemapreportprescription, Revision revision)
        {
            object so = null;
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescription_V2 o = new CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescription_V2();
                o.VariableRateMapReportPrescriptionID = variableratemapreportprescription.VariableRateMapReportPrescriptionID;
                // A deleted row or revision is sent with only its ID set.
                if ((!variableratemapreportprescription.Deleted) && (!revision.Deleted))
                {
                    o.VariableRatePrescriptionID = variableratemapreportprescription.VariableRatePrescriptionID;
                    o.VariableRateMapReportID = variableratemapreportprescription.VariableRateMapReportID;
                    o.SortOrder = variableratemapreportprescription.SortOrder;
                    // The soil analysis version and JSON properties are sent under the sync
                    // object's prescription data names.
                    o.PrescriptionDataVersion = variableratemapreportprescription.SoilAnalysisVersion;
                    o.PrescriptionDataJSON = variableratemapreportprescription.SoilAnalysisJSON;
                    // The group ID is copied here, and it is the field that the V2 object
                    // includes.
                    o.VariableRateMapReportPrescriptionGroupID = variableratemapreportprescription.VariableRateMapReportPrescriptionGroupID;
                }
                so = o;
            }
            catch
            {

            }
            // This is null if any step in the try block threw.
            return so;
        }

        #endregion
    }
}
