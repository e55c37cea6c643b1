/*
 * Adds extension methods to CompanySalesRegion for write access and for managing its contact
 * links. CompanySalesRegionContacts reads the IDs of the region's non-deleted links and builds a
 * CompanySalesRegionContact for each. AddContact uses that list to avoid linking a contact twice,
 * and DeleteContact uses it to find the links to remove.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public static class CompanySalesRegion_Manager
    {
        /// <summary>
        /// Write access follows the region's company.
        /// </summary>
        public static bool UserHasWriteAccess(this CompanySalesRegion companySalesRegion, Contact contact)
        {
            // Company is rebuilt from the current CompanyID on each read.
            return Company_Manager.UserHasWriteAccess(companySalesRegion.Company, contact);
        }

        public static List<CompanySalesRegionContact> CompanySalesRegionContacts(this CompanySalesRegion companySalesRegion)
        {
            List<CompanySalesRegionContact> companySalesRegionContacts = new List<CompanySalesRegionContact>();
            List<Guid> ids = new List<Guid>();
            // Links with deleted = 1 are left out, so a soft-deleted link counts as absent for
            // AddContact.
            string sql = "SELECT * FROM companysalesregioncontacts WHERE (deleted = 0) and companysalesregionid=@companysalesregionid";
            using (SQLiteConnection cn = new SQLiteConnection(companySalesRegion.DBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@companysalesregionid", companySalesRegion.CompanySalesRegionID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, companySalesRegion.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // The column is cast straight to Guid, so it must come back
                                    // from SQLite as a Guid value, not as text.
                                    Guid CompanySalesRegionContactID = (Guid)dr["companysalesregioncontactid"];
                                    ids.Add(CompanySalesRegionContactID);
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            // The objects are built only after the connection is closed, each one from DBInfo and
            // an ID.
            foreach (var id in ids)
            {
                companySalesRegionContacts.Add(new CompanySalesRegionContact(companySalesRegion.DBInfo, id));
            }
            return companySalesRegionContacts;
        }

        public static void AddContact(this CompanySalesRegion companySalesRegion,Contact contact)
        {
            // Contacts without a saved row are ignored. A contact with a non-deleted link is
            // skipped, so adding the same contact twice creates one link; if its earlier link was
            // soft-deleted, a new link row is saved.
            if (contact.ExistsInDatabase)
            {
                var contactIDs = companySalesRegion.CompanySalesRegionContacts().Select(t => t.ContactID);
                if (!contactIDs.Any(t => t == contact.ContactID))
                {
                    var companysalesregioncontact = new CompanySalesRegionContact(companySalesRegion.DBInfo)
                    {
                        CompanySalesRegionID = companySalesRegion.CompanySalesRegionID,
                        ContactID = contact.ContactID
                    };
                    companysalesregioncontact.Save();
                }
            }
        }

        public static void DeleteContact(this CompanySalesRegion companySalesRegion, Contact contact)
        {
            if (contact.ExistsInDatabase)
            {
                // ToList fixes the matches before any is deleted; every non-deleted link to this
                // contact is removed, even if there are several.
                var CompanySalesRegionContactsToDelete = companySalesRegion.CompanySalesRegionContacts().Where(t => t.ContactID == contact.ContactID).ToList();
                foreach (var companysalesregioncontact in CompanySalesRegionContactsToDelete)
                {
                    companysalesregioncontact.Delete();
                }
            }
        }
    }
}
