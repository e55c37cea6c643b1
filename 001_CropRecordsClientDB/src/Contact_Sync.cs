/*
 * Builds outgoing sync payloads for contacts: GetSyncObject loads the contact named by a
 * revision's RowID, and ToSyncObject copies it into an Obj_Contact_V2, matching LatestVersion 2.
 * When either the contact or the revision is deleted, the payload carries only ContactID. Any
 * exception during mapping is swallowed and the result is null.
 */
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("contacts")]
    public class Contact_Sync : IObj_Sync
    {
        public Contact_Sync()
        {
            ObjectName = "contact";
            ObjectNamePlural = "contacts";
            LatestVersion = 2;
        }
        protected override object GetSyncObject(Revision revision)
        {
            Contact contact = new Contact(revision.DBInfo, revision.RowID);
            // ContactID is set from the revision's RowID after construction, so the payload
            // reports the revision's id whatever the constructor loaded.
            contact.ContactID = revision.RowID;
            return ToSyncObject(contact, revision);
        }

        public object ToSyncObject(Contact contact, Revision revision)
        {
            object ret = null;

            try
            {
                Obj_Contact_V2 obj = new Obj_Contact_V2();
                obj.ContactID = contact.ContactID;
                // Both flags must be false for the fields to be copied; a deleted revision of a
                // live contact still sends an id-only object.
                if (contact.Deleted == false && revision.Deleted == false)
                {
                    obj.AddressLine1 = contact.AddressLine1;
                    obj.AddressLine2 = contact.AddressLine2;
                    obj.BusinessPhone = contact.BusinessPhone;
                    obj.Cellular = contact.Cellular;
                    obj.City = contact.City;
                    obj.Email = contact.Email;
                    obj.Email2 = contact.Email2;
                    obj.Fax = contact.Fax;
                    obj.FirstName = contact.FirstName;
                    obj.HomePhone = contact.HomePhone;
                    obj.LastName = contact.LastName;
                    obj.PostalCode = contact.PostalCode;
                    obj.Province = contact.Province;
                    obj.UserID = contact.UserID;
                    obj.CompanyID = contact.CompanyID;
                    obj.JobTitle = contact.UserJobTitle;
                }
                ret = obj;

            }
            catch { }

            return ret;

        }

    }
}
