/*
 * Converts a local prescription group row into its version 1 sync object for upload. GetSyncObject
 * loads the group named by a revision's RowID and passes it to ToSyncObject. ToSyncObject always
 * copies the ID, but copies the report ID and filename only when neither the row nor the revision
 * is marked deleted.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variableratemapreportprescriptiongroups"),
    ]
    public class VariableRateMapReportPrescriptionGroup_Sync : IObj_Sync
    {

        #region Constructors

        public VariableRateMapReportPrescriptionGroup_Sync()
        {
            ObjectName = "variableratemapreportprescriptiongroup";
            ObjectNamePlural = "variableratemapreportprescriptiongroups";
            LatestVersion = 1;
        }
        #endregion

        #region Methods

        override protected object GetSyncObject(Revision revision)
        {
            VariableRateMapReportPrescriptionGroup variableratemapreportprescriptiongroup = new VariableRateMapReportPrescriptionGroup
                (revision.DBInfo, revision.RowID);
            // The ID is set from the revision, so the sync object carries the revision's RowID.
            variableratemapreportprescriptiongroup.VariableRateMapReportPrescriptionGroupID = revision.RowID;
            return ToSyncObject(variableratemapreportprescriptiongroup, revision);
        }

        public object ToSyncObject(VariableRateMapReportPrescriptionGroup prescriptionGroup,
            Revision revision)
        {
            object so = null;
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescriptionGroup_V1 o = new CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescriptionGroup_V1();
                o.VariableRateMapReportPrescriptionGroupID = prescriptionGroup.VariableRateMapReportPrescriptionGroupID;
                // For a deleted row or revision, only the ID is sent, which is enough to identify
                // the row being removed.
                if ((!prescriptionGroup.Deleted) && (!revision.Deleted))
                {
                    o.VariableRateMapReportID = prescriptionGroup.VariableRateMapReportID;
                    o.Filename = prescriptionGroup.Filename;
                }
                so = o;
            }
            catch
            {

            }
            // If any step in the try block throws, this returns null instead of a sync object.
            return so;
        }

        #endregion
    }
}
