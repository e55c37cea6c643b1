/*
 * Builds the outgoing sync object for a "variableratelayerdefaults" revision. GetSyncObject loads
 * the local row for the revision's RowID, and ToSyncObject copies its fields into an
 * Obj_VariableRateLayerDefault_V1, filling only the ID when the row or the revision is deleted.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variableratelayerdefaults")]
    public class VariableRateLayerDefault_Sync : IObj_Sync
    {
        public VariableRateLayerDefault_Sync()
        {
            ObjectName = "variableratelayerdefault";
            ObjectNamePlural = "variableratelayerdefaults";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            VariableRateLayerDefault vrld = new VariableRateLayerDefault(revision.DBInfo, revision.RowID);
            // The ID is set to the revision's RowID after the load, so the sync object carries
            // that ID even if no row was found.
            vrld.VariableRateLayerDefaultID = revision.RowID;
            return ToSyncObject(vrld, revision);
        }

        public object ToSyncObject(VariableRateLayerDefault variableratelayerdefault, Revision revision)
        {
            object? retval = null;
            try
            {
                CropRecordsPCL.Sync.Obj_VariableRateLayerDefault_V1 objSync = new CropRecordsPCL.Sync.Obj_VariableRateLayerDefault_V1();
                objSync.VariableRateLayerDefaultID = variableratelayerdefault.VariableRateLayerDefaultID;
                // A deleted row or a deleted revision sends only the ID, and all other fields keep
                // their defaults.
                if (variableratelayerdefault.Deleted == false && revision.Deleted == false)
                {                    
                    objSync.SortOrder = variableratelayerdefault.SortOrder;
                    objSync.LayerDefaultJSON = variableratelayerdefault.LayerDefaultJSON;
                    objSync.Description = variableratelayerdefault.Description;
                    objSync.LayerDefaultVersion = variableratelayerdefault.LayerDefaultVersion;
                    objSync.ContactID = variableratelayerdefault.ContactID;
                }
                retval = objSync;
            }
            catch 
            {
            }
            // Any exception is swallowed and returns null instead of a sync object.
            return retval;
        }


        
    }
}
