/*
 * Extension methods on Contact that read related rows from the contact's SQLite database and wrap
 * them as domain objects. Each list or lookup method takes the process-wide lock on
 * typeof(DatabaseLocker) and opens a connection from contact.DBInfo. It fills a DataTable through
 * SRSQLiteDataAdapter with the contact's TimingLogger and collects Guids; objects are built from
 * those ids only after the lock is released. The queries skip soft-deleted rows by filtering on
 * deleted=0. UserHasWriteAccess builds on FarmContacts, Company_Manager and Farm_Manager to decide
 * whether a device user may edit a contact.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class Contact_Manager
    {
        /// <summary>
        /// Returns one FarmContact per non-deleted farmcontacts row for this contact, in whatever
        /// order SQLite returns them since the query has no ORDER BY; an empty list when there are
        /// none.
        /// </summary>
        public static List<FarmContact> FarmContacts(this Contact contact)
        {
            List<FarmContact> temp = new List<FarmContact>();
            List<Guid> guidlist = new List<Guid>();
            // All database reads in this class lock on the same Type object, so these queries do
            // not overlap with one another or with other code in the process that locks on
            // DatabaseLocker.
            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT farmcontactid FROM farmcontacts where contactid=@contactid and deleted=0";
                using (SQLiteConnection con = new SQLiteConnection(contact.DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@contactid", contact.ContactID);
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, contact.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // The unboxing cast needs the provider to return the column as
                                    // a Guid; a DBNull or differently typed value throws
                                    // InvalidCastException.
                                    Guid farmcontactid = (Guid)dr["farmcontactid"];
                                    guidlist.Add(farmcontactid);
                                }
                            }

                        }
                    }

                    con.Close();
                }

            }

            // Objects are constructed after the lock and connection are released, so the lock
            // covers only the id query; each constructor receives the contact's DBInfo.
            foreach (Guid g in guidlist)
            {
                FarmContact fc = new FarmContact(contact.DBInfo, g);
                temp.Add(fc);
            }
            return temp;
        }

        /// <summary>
        /// Returns the company's logo reference, or null when the contact has no CompanyID or its
        /// Company is not found in the database.
        /// </summary>
        public static FileReference LogoFileReference(this Contact contact)
        {
            FileReference bc = null;

            if (contact.CompanyID != Guid.Empty)
            {
                Company c = contact.Company;
                if (c.ExistsInDatabase)
                {
                    bc = c.LogoFileReference;
                }
            }
            return bc;

        }

        /// <summary>
        /// Looks up the role linking this contact to the given company; company must be non-null
        /// since its CompanyID is read. If several non-deleted rows match, only the first returned
        /// is used; null when none match.
        /// </summary>
        public static CompanyContactRole CompanyContactRole(this Contact contact, Company company)
        {
            CompanyContactRole bc = null;

            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT companycontactroleid FROM companycontactroles where contactid=@contactid and companyid=@companyid and deleted=0";
                using (SQLiteConnection con = new SQLiteConnection(contact.DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@contactid", contact.ContactID);
                        cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, contact.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Guid companycontactroleid = (Guid)dt.Rows[0]["companycontactroleid"];
                                bc = new CompanyContactRole(contact.DBInfo, companycontactroleid);
                            }
                        }
                    }
                    con.Close();
                }

            }

            return bc;
        }

        /// <summary>
        /// The query uses the contact only for its DBInfo and TimingLogger: it returns every
        /// non-deleted yield default in that database ordered by sortorder, so any contact of the
        /// same database gets the same list.
        /// </summary>
        public static List<VariableRateYieldDefault> VariableRateYieldDefaults(this Contact contact)
        {
            List<VariableRateYieldDefault> temp = new List<VariableRateYieldDefault>();
            List<Guid> guidlist = new List<Guid>();
            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT variablerateyielddefaultid FROM variablerateyielddefaults where deleted=0 ORDER BY sortorder";
                using (SQLiteConnection con = new SQLiteConnection(contact.DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, contact.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid farmcontactid = (Guid)dr["variablerateyielddefaultid"];
                                    guidlist.Add(farmcontactid);
                                }
                            }

                        }
                    }

                    con.Close();
                }

            }

            foreach (Guid g in guidlist)
            {
                VariableRateYieldDefault fc = new VariableRateYieldDefault(contact.DBInfo, g);
                temp.Add(fc);
            }
            return temp;
        }

        /// <summary>
        /// Like VariableRateYieldDefaults, this returns all non-deleted layer defaults of the
        /// contact's database ordered by sortorder, whichever contact is passed.
        /// </summary>
        public static List<VariableRateLayerDefault> VariableRateLayerDefaults(this Contact contact)
        {
            List<VariableRateLayerDefault> temp = new List<VariableRateLayerDefault>();
            List<Guid> guidlist = new List<Guid>();
            lock (typeof(DatabaseLocker))
            {
                string query = "SELECT variableratelayerdefaultid FROM variableratelayerdefaults where deleted=0 ORDER BY sortorder";
                using (SQLiteConnection con = new SQLiteConnection(contact.DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, contact.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid farmcontactid = (Guid)dr["variableratelayerdefaultid"];
                                    guidlist.Add(farmcontactid);
                                }
                            }

                        }
                    }

                    con.Close();
                }

            }

            foreach (Guid g in guidlist)
            {
                VariableRateLayerDefault fc = new VariableRateLayerDefault(contact.DBInfo, g);
                temp.Add(fc);
            }
            return temp;
        }


        /// <summary>
        /// Fills blank sync directory names on the company with the sanitized farm name and reports
        /// whether anything changed; it does not save the company, so a caller that gets true must
        /// persist it. Example: FileSyncDirectoryName empty and FileSyncRootDirectoryName already
        /// set means only the first is assigned and true is returned; both set returns false.
        /// </summary>
        private static bool PopulateCompanyFileSyncDirectories(Company company, string farmName)
        {
            bool wasChanged = false;

            //Check that the farmName is not empty or null
            if (string.IsNullOrWhiteSpace(farmName))
            {
                return wasChanged;
            }

            if (company == null)
            {
                return wasChanged;
            }

            string sanitizedFarmName = CropRecordsPCL.Helper.FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(farmName);

            // Only null or whitespace names are replaced; existing names are kept even when they
            // differ from the farm name.
            if (string.IsNullOrWhiteSpace(company.FileSyncDirectoryName))
            {
                company.FileSyncDirectoryName = sanitizedFarmName;
                wasChanged = true;
            }
            if (string.IsNullOrWhiteSpace(company.FileSyncRootDirectoryName))
            {
                company.FileSyncRootDirectoryName = sanitizedFarmName;
                wasChanged = true;
            }
            return wasChanged;
        }

        /// <summary>
        /// Returns all non-deleted soil test report formats of the contact's database ordered by
        /// description; the contact itself plays no part in the filter.
        /// </summary>
        public static List<SoilTestReportFormat> SoilTestReportFormats(this Contact contact)
        {
            List<SoilTestReportFormat> temp = new List<SoilTestReportFormat>();

            List<Guid> guidlist = new List<Guid>();

            lock (typeof(DatabaseLocker))
            {

                string query = "SELECT soiltestreportformatid FROM soiltestreportformats where deleted=0 order by description";
                using (SQLiteConnection cn = new SQLiteConnection(contact.DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        using (SQLiteWrapper.SRSQLiteDataAdapter da = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, contact.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid g = (Guid)dr["soiltestreportformatid"];
                                    guidlist.Add(g);
                                }
                            }


                        }
                    }
                    cn.Close();

                }
            }

            foreach (Guid g in guidlist)
            {
                temp.Add(new SoilTestReportFormat(contact.DBInfo, g));
            }


            return temp;


        }

        /// <summary>
        /// Check that the contact is associated with the company or the contact is one of the farm contacts
        /// </summary>
        /// <param name="contact"></param>
        /// <param name="clientDeviceUser"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this Contact contact, ClientDeviceUser clientDeviceUser)
        {
            bool ret = false;
            // A contact with a UserID is judged by identity or company: it is writable if it is
            // the device user's own contact, shares the device user's non-empty company, or
            // belongs to a company owning a farm on which the device user's company has consultant
            // permission.
            if (contact.UserID != Guid.Empty)
            {
                if (contact.ContactID == clientDeviceUser.ContactID)
                {
                    ret = true;
                }
                else
                {
                    // Loads the device user's contact; its Company is fetched only when it has a
                    // CompanyID, otherwise company stays null and the consultant check below is
                    // skipped.
                    Contact clientDeviceContact = clientDeviceUser.Contact;

                    Company company = null;
                    if (clientDeviceContact.CompanyID != Guid.Empty)
                    {
                        company = clientDeviceContact.Company;
                    }
                    if (clientDeviceContact.CompanyID != Guid.Empty && clientDeviceContact.CompanyID == contact.CompanyID)
                    {
                        ret = true;
                    }
                    else if (company != null)
                    {
                        // Walks the farms owned by the target contact's company and stops at the
                        // first one where the device user's company is a consultant.
                        foreach (Farm_Desktop farm in Company_Manager.FarmsOwnedByCompany(contact.Company))
                        {
                            if (Company_Manager.CompanyFarmPermission(company, farm).IsConsultant)
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // A contact without a UserID is judged through its farms: access is granted if the
                // device user's contact has write access to any farm this contact is linked to.
                List<Guid> farmGuids = new List<Guid>();

                foreach (FarmContact fc in FarmContacts(contact))
                {
                    // Farm ids are deduplicated so each farm is checked once; for example, farm
                    // contacts on farms A, A and B give [A, B] and at most two Farm_Manager
                    // checks.
                    if (!farmGuids.Contains(fc.FarmID))
                    {
                        farmGuids.Add(fc.FarmID);
                    }
                }
                foreach (Guid g in farmGuids)
                {
                    // A new Farm_Desktop is created for each id from the contact's DBInfo before
                    // its access check.
                    if (Farm_Manager.UserHasWriteAccess(new Farm_Desktop(contact.DBInfo, g), clientDeviceUser.Contact))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

    }
}
