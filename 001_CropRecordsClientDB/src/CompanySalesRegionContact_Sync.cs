/*
 * Turns a stored region contact link into a version 1 sync object for a revision. It loads the row
 * by the revision's RowID and copies its fields.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companysalesregioncontacts")]
    public class CompanySalesRegionContact_Sync : IObj_Sync
    {
        public CompanySalesRegionContact_Sync()
        {
            ObjectName = "companysalesregioncontact";
            ObjectNamePlural = "companysalesregioncontacts";
            LatestVersion = 1;
        }

        /// <summary>
        /// The ID is set from the revision after loading, so the sync object carries it even when
        /// no row was found.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            CompanySalesRegionContact companysalesregioncontact = new CompanySalesRegionContact(revision.DBInfo, revision.RowID);
            companysalesregioncontact.CompanySalesRegionContactID = revision.RowID;
            return ToSyncObject(companysalesregioncontact, revision);
        }

        public object ToSyncObject(CompanySalesRegionContact companysalesregioncontact, Revision revision)
        {
            object syncobject = null;
            // Any exception inside the block leaves syncobject null, and null is returned.
            try
            {
                var result = new Obj_CompanySalesRegionContact_V1()
                {
                    CompanySalesRegionContactID = companysalesregioncontact.CompanySalesRegionContactID
                };
                // A deleted row or a deletion revision sends only the ID; otherwise region,
                // contact and responsibility are included.
                if (companysalesregioncontact.Deleted == false && revision.Deleted == false)
                {
                    result.CompanySalesRegionID = companysalesregioncontact.CompanySalesRegionID;
                    result.ContactID = companysalesregioncontact.ContactID;
                    result.Responsibility = companysalesregioncontact.Responsibility;
                }
                syncobject = result;
            }
            catch { }
            return syncobject;
        }
    }
}
