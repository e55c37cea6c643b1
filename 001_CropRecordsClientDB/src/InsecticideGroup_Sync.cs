/*
 * Builds the outgoing sync payload for an insecticide group revision by loading the row named in
 * the revision and copying it into an Obj_InsecticideGroup_V1, with SortOrder sent as text that
 * the receiving factory parses back with Int64.TryParse.
 */
namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("insecticidegroups")]

    public class InsecticideGroup_Sync: IObj_Sync
    {
        public InsecticideGroup_Sync()
        {
            ObjectName = "insecticidegroup";
            ObjectNamePlural = "insecticidegroups";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // A missing row leaves the ID empty after loading, so it is set from the revision to
            // keep the payload keyed to the right group.
            InsecticideGroup insecticidegroup = new InsecticideGroup(revision.DBInfo, revision.RowID);
            insecticidegroup.InsecticideGroupID = revision.RowID;

            return ToSyncObject(insecticidegroup, revision);
        }
        public object ToSyncObject(InsecticideGroup insecticidegroup,Revision revision)
        {
            object sync = null;

            try
            {
                CropRecordsPCL.Sync.Obj_InsecticideGroup_V1 obj = new CropRecordsPCL.Sync.Obj_InsecticideGroup_V1();
                
                obj.InsecticideGroupID = insecticidegroup.InsecticideGroupID;
                
                // A deleted group sends only its ID; the name and sort order stay at the payload's
                // defaults.
                if ((insecticidegroup.Deleted == false) && (revision.Deleted == false))
                {
                    obj.InsecticideGroupName = insecticidegroup.InsecticideGroupName;
                    obj.SortOrder = insecticidegroup.SortOrder.ToString();
                }
                sync = obj;
            }
            catch
            {
            }
            // Returns null if building the payload threw, because the empty catch leaves sync
            // unset.
            return sync;

        }
    }

}
