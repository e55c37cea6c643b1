/*
 * Extension methods on ClientDeviceUser that read the user's local SQLite data and turn the rows
 * into model objects: farms, growers, farm list rows with their contacts, unsubscribed and company
 * farms, file references still to fetch, notifications, contacts and open field work orders. Most
 * queries run against the user's own database through dbinfo, while table data requests and
 * account removal work with LoginDBInfo. Each reader opens its own connection, fills a DataTable
 * through SRSQLiteDataAdapter and maps each row, so the methods share no state and can be called
 * in any order. Growers builds on Farms, FarmListItems on GetMainFarmContacts, and
 * AddTableDataRequest on TableDataRequests, while LorbeBexes fetches from the server rather than
 * the database.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard.Models.UserDeletion;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{



    /// <summary>
    /// Holds no fields, so every call starts from the database as it stands at that moment.
    /// </summary>
    public static class ClientDeviceUserManager
    {
        /// <summary>
        /// Removes a user from the device in a fixed order. It clears every pooled SQLite
        /// connection, collects garbage and waits three seconds, queues the user's database
        /// directory for deletion through UserDirectoryDeletion_Manager, and then deletes the user
        /// record. The directory itself is not removed here; it is only registered against
        /// LoginDBInfo. A failure in the first two steps is rethrown before Delete runs, so the
        /// record stays in place. When the steps succeed, the result is always true.
        /// </summary>
        public static bool DeleteFromMachine(this ClientDeviceUser clientDeviceUser)
        {
            try
            {
                // ClearAllPools acts on the whole process, so connections pooled for other users'
                // databases are closed as well.
                SQLiteConnection.ClearAllPools();
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw ex;
            }
            try
            {
                // The forced collection and the fixed three-second pause block the calling thread.
                // They give connection objects that are no longer referenced a chance to be
                // finalized before the directory is queued.
                GC.Collect();
                Thread.Sleep(3000);


                // Only the path is recorded here: the directory comes from the user's dbinfo, and
                // the queue is kept with LoginDBInfo.
                CropRecordsClientDB_Standard.Models.UserDeletion.UserDirectoryDeletion_Manager.AddFilePathToDelete(clientDeviceUser.LoginDBInfo ,clientDeviceUser.dbinfo.DBUserDirectory);
            }
            catch (Exception ex)
            {
                ex.ToString();
                throw ex;
            }

            // Runs only after the directory has been queued, so the record is never deleted while
            // its directory is still unregistered.
            clientDeviceUser.Delete();

            return true;
        }
        /// <summary>
        /// Lists the distinct companies that own the user's farms. Farms come from Farms with
        /// obsolete contact links left out and the company archive filter applied. A company is
        /// added once, the first time one of its farms is met, matched by CompanyID, and the list
        /// is then sorted with Company's own comparison. Example: F1 and F2 owned by company A and
        /// F3 owned by B give [A, B] in sorted order. This gives the same result as the
        /// three-argument overload with IncludeObsolete false.
        /// </summary>
        public static List<Company> Growers(this ClientDeviceUser clientDeviceUser, bool OnlySubscribedOrNewFarms)
        {
            var growers = new List<Company>();
            // The third argument turns on the company archive filter, so a farm whose only
            // permission rows for the user's company are inactive never contributes its owner.
            var farms = clientDeviceUser.Farms(OnlySubscribedOrNewFarms, false, true);
            foreach (Farm_Desktop farm in farms)
            {
                // Relies on OwnedByCompany being set for each farm that Farms returns.
                var grower = farm.OwnedByCompany;


                // A linear scan that keeps the first company per CompanyID. With n farms this
                // makes up to n comparisons per farm.
                if (growers.Any(t => t.CompanyID == grower.CompanyID) == false)
                {
                    growers.Add(grower);
                }
            }
            growers.Sort();
            return growers;
        }
        /// <summary>
        /// Same as the two-argument overload, except that the caller chooses IncludeObsolete. With
        /// true, farms come from queries that do not join the user's farmcontacts rows at all.
        /// </summary>
        public static List<Company> Growers(this ClientDeviceUser clientDeviceUser, bool OnlySubscribedOrNewFarms, bool IncludeObsolete)
        {
            var growers = new List<Company>();
            var farms = clientDeviceUser.Farms(OnlySubscribedOrNewFarms, IncludeObsolete, true);
            foreach (Farm_Desktop farm in farms)
            {
                var grower = farm.OwnedByCompany;


                if (growers.Any(t => t.CompanyID == grower.CompanyID) == false)
                {
                    growers.Add(grower);
                }
            }
            growers.Sort();
            return growers;
        }
        /// <summary>
        /// Returns live farms in farmname order. One of four queries is chosen, and then farms the
        /// user's company has archived are dropped. IncludeObsolete false restricts the result to
        /// farms where the user's contact has a farmcontacts row that is neither deleted nor
        /// obsolete. OnlySubscribedOrNewFarms keeps only farms with an initialized subscriber row
        /// or the newfarm flag. Example: OnlySubscribedOrNewFarms true with IncludeObsolete false
        /// picks the last query, which joins both farmcontacts and farmsubscribers.
        /// </summary>
        public static List<Farm_Desktop> Farms(this ClientDeviceUser clientDeviceUser, bool OnlySubscribedOrNewFarms, bool IncludeObsolete, bool excludeArchivedForCompany)
        {
            var farms = new List<Farm_Desktop>();
            // With OnlySubscribedOrNewFarms false and IncludeObsolete true, this query returns
            // every undeleted farm in the database, with no link to the user's contact.
            var SQLText = "SELECT farms.* FROM farms where farms.deleted=0 order by farmname";
            if (OnlySubscribedOrNewFarms)
            {
                SQLText = "SELECT farms.* from farms left join farmsubscribers on farms.farmid=farmsubscribers.farmid where ((farmsubscribers.initialized=1) or (farms.newfarm=1)) and farms.deleted=0 order by farmname";
            }

            // This branch replaces whichever query was chosen above. The subscribed test is then
            // added again only inside it.
            if (IncludeObsolete == false)
            {
                SQLText = "SELECT farms.* FROM farms inner join farmcontacts on farmcontacts.farmid = farms.farmid where farms.deleted=0 and farmcontacts.deleted=0 and farmcontacts.obsolete=0 and farmcontacts.contactid=@contactid order by farmname";
                if (OnlySubscribedOrNewFarms)
                {
                    // Deleted subscriber rows are left out in the join itself, so a new farm with
                    // no live subscriber row is kept here, as in the query above.
                    SQLText = "SELECT farms.* from farms inner join farmcontacts on farmcontacts.farmid = farms.farmid left join farmsubscribers on farms.farmid=farmsubscribers.farmid and farmsubscribers.deleted=0 where ((farmsubscribers.initialized=1) or (farms.newfarm=1)) and farms.deleted=0 and farmcontacts.deleted=0 and farmcontacts.obsolete=0 and farmcontacts.contactid=@contactid order by farmname";
                }
            }

            // Stays empty unless excludeArchivedForCompany is set and the user has a contact with
            // a company. While it is empty, the filter below keeps every farm.
            List<CompanyFarmPermission> companyFarmPermissions = new List<CompanyFarmPermission>();
            if(excludeArchivedForCompany)
            {
                Company clientDeviceUserCompany = clientDeviceUser?.Contact?.Company;
                if(clientDeviceUserCompany != null)
                {
                    companyFarmPermissions = Company_Manager.CompanyFarmPermissions(clientDeviceUserCompany);
                }
            }

            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                sqlconn.Open();
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    // Without a contact, a newly generated Guid is bound instead. It matches no
                    // contacts row, so the queries joined on farmcontacts return no farms.
                    Guid contactid = Guid.NewGuid();
                    if (clientDeviceUser != null)
                        if (clientDeviceUser.Contact != null)
                            contactid = clientDeviceUser.Contact.ContactID;

                    // Bound for every query. The two queries chosen when IncludeObsolete is true
                    // have no @contactid in their text.
                    sqlcmd.Parameters.AddWithValue("@contactid", contactid);
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    var farm = new Farm_Desktop(clientDeviceUser.dbinfo);
                                    farm.LoadFromDataRow(dr);

                                    // A farm is kept when the company has no permission row for
                                    // it, or when at least one of its rows is active. Example:
                                    // farm A with rows {active false, active true} is kept, farm B
                                    // with a single inactive row is dropped, and farm C with no
                                    // row is kept.
                                    var hasPersmissions = companyFarmPermissions.Any(t => t.FarmID == farm.FarmID);
                                    var hasAccess = companyFarmPermissions.Any(t => t.FarmID == farm.FarmID && t.Active == true);

                                    if ((hasPersmissions == false) || ((hasPersmissions == true) && (hasAccess == true)))
                                    {
                                        farms.Add(farm);
                                    }
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return farms;
        }

        /// <summary>
        /// Builds list rows for showing farms. It uses the same four-way query choice as Farms and
        /// adds the primary service provider's company name and the sales region the user's company
        /// set for each farm. Main contact and consultant names are then filled in from
        /// GetMainFarmContacts. Unlike Farms, the archive filter applies whenever the user has a
        /// contact. Ids of the kept farms are collected so the contacts query runs once for all of
        /// them.
        /// </summary>
        public static List<FarmListItem> FarmListItems(this ClientDeviceUser clientDeviceUser, bool OnlySubscribedOrNewFarms, bool IncludeObsolete)
        {
            var farms = new List<FarmListItem>();
            // The left joins keep farms that have no provider or region setting. COALESCE turns a
            // missing region into an empty string. companyfarmsettings is matched only for
            // @userscompanyid, so each company sees its own region.
            var SQLText = "SELECT farms.*, companies.companyname as primaryserviceprovidername, companies.companyid as primaryserviceproviderid, COALESCE(companysalesregions.salesregionname,'') as salesregionname FROM farms left join companies on farms.primaryserviceproviderid = companies.companyid left join companyfarmsettings on companyfarmsettings.farmid = farms.farmid and companyfarmsettings.deleted=false and companyfarmsettings.companyid=@userscompanyid left join companysalesregions on companyfarmsettings.companysalesregionid = companysalesregions.companysalesregionid and companysalesregions.deleted=false WHERE farms.deleted=0 order by farmname";
            if (OnlySubscribedOrNewFarms)
            {
                SQLText = "SELECT farms.*, companies.companyname as primaryserviceprovidername, companies.companyid as primaryserviceproviderid, COALESCE(companysalesregions.salesregionname,'') as salesregionname from farms left join farmsubscribers on farms.farmid=farmsubscribers.farmid left join companies on farms.primaryserviceproviderid = companies.companyid left join companyfarmsettings on companyfarmsettings.farmid = farms.farmid and companyfarmsettings.deleted=false and companyfarmsettings.companyid=@userscompanyid left join companysalesregions on companyfarmsettings.companysalesregionid = companysalesregions.companysalesregionid and companysalesregions.deleted=false where ((farmsubscribers.initialized=1) or (farms.newfarm=1)) and farms.deleted=0 order by farmname";
            }

            if (IncludeObsolete == false)
            {
                SQLText = "SELECT farms.*, companies.companyname as primaryserviceprovidername, companies.companyid as primaryserviceproviderid, COALESCE(companysalesregions.salesregionname,'') as salesregionname FROM farms inner join farmcontacts on farmcontacts.farmid = farms.farmid left join companies on farms.primaryserviceproviderid = companies.companyid left join companyfarmsettings on companyfarmsettings.farmid = farms.farmid and companyfarmsettings.deleted=false and companyfarmsettings.companyid=@userscompanyid left join companysalesregions on companyfarmsettings.companysalesregionid = companysalesregions.companysalesregionid and companysalesregions.deleted=false where farms.deleted=0 and farmcontacts.deleted=0 and farmcontacts.obsolete=0 and farmcontacts.contactid=@contactid order by farmname";
                if (OnlySubscribedOrNewFarms)
                {
                    // As in Farms, deleted subscriber rows are left out in the join, so new farms
                    // without a subscriber row are kept.
                    SQLText = "SELECT farms.*, companies.companyname as primaryserviceprovidername, companies.companyid as primaryserviceproviderid, COALESCE(companysalesregions.salesregionname,'') as salesregionname from farms inner join farmcontacts on farmcontacts.farmid = farms.farmid left join farmsubscribers on farms.farmid=farmsubscribers.farmid and farmsubscribers.deleted=false left join companies on farms.primaryserviceproviderid = companies.companyid left join companyfarmsettings on companyfarmsettings.farmid = farms.farmid and companyfarmsettings.deleted=0 and companyfarmsettings.companyid=@userscompanyid left join companysalesregions on companyfarmsettings.companysalesregionid = companysalesregions.companysalesregionid and companysalesregions.deleted=false where ((farmsubscribers.initialized=1) or (farms.newfarm=1)) and farms.deleted=0 and farmcontacts.deleted=0 and farmcontacts.obsolete=0 and farmcontacts.contactid=@contactid order by farmname";
                }
            }


            // Filled only for farms that pass the archive filter, so contacts are fetched only for
            // rows that are returned.
            List<Guid> farmids = new List<Guid>();
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                sqlconn.Open();
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {

                    List<CompanyFarmPermission> companyFarmPermissions = new List<CompanyFarmPermission>();
                    // Without a contact, a random contact id, Guid.Empty for the company and an
                    // empty permission list are used, so the archive filter drops no farm.
                    Guid contactid = Guid.NewGuid();
                    Guid userscompanyid = Guid.Empty;
                    if (clientDeviceUser != null)
                        if (clientDeviceUser.Contact != null)
                        {
                            contactid = clientDeviceUser.Contact.ContactID;
                            userscompanyid = clientDeviceUser.Contact.CompanyID;
                            companyFarmPermissions = Company_Manager.CompanyFarmPermissions(clientDeviceUser.Contact.Company);
                        }

                    sqlcmd.Parameters.AddWithValue("@contactid", contactid);
                    sqlcmd.Parameters.AddWithValue("@userscompanyid", userscompanyid);
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {

                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    var farm = new Farm_Desktop(clientDeviceUser.dbinfo);
                                    farm.LoadFromDataRow(dr);

                                    var farmListItem = new FarmListItem();
                                    farmListItem.Farm = farm;

                                    var hasPersmissions = companyFarmPermissions.Any(t => t.FarmID == farm.FarmID);
                                    var hasAccess = companyFarmPermissions.Any(t => t.FarmID == farm.FarmID && t.Active == true);

                                    // Provider and region are set only on kept items. A farm that
                                    // is dropped never reaches the list.
                                    if ((hasPersmissions == false) || ((hasPersmissions == true) && (hasAccess == true)))
                                    {
                                        farms.Add(farmListItem);
                                        farmids.Add(farm.FarmID);

                                        // Read from the joined companies row. For a farm without a
                                        // provider, the DBNull value becomes an empty string
                                        // through ToString.
                                        farmListItem.ServiceProvider = dr["primaryserviceprovidername"].ToString();
                                        farmListItem.BusinessRegion = dr["salesregionname"].ToString();
                                    }
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }

            // One query covers all kept farms, and each returned row is matched back to its list
            // item by FarmID.
            var rows = clientDeviceUser.GetMainFarmContacts(farmids);
            foreach (var row in rows)
            {
                // FirstOrDefault scans the list for each contact row, and a row whose farm is not
                // in the list is ignored.
                var farmListItem = farms.FirstOrDefault(t => t.Farm.FarmID == row.FarmID);
                if (farmListItem != null)
                {
                    // Role strings must match the role filter in GetMainFarmContacts exactly. Only
                    // the main contact also supplies an email and a phone, and the phone is the
                    // row's Cellular value. GetMainFarmContacts returns at most one row per farm
                    // and role, so nothing here is overwritten.
                    if (row.Role == "Main Contact")
                    {
                        farmListItem.PrimaryContact = row.FirstName + " " + row.LastName;
                        farmListItem.PrimaryContactEmail = row.Email;
                        farmListItem.PrimaryContactPhoneNumber = row.Cellular;
                    }
                    else if (row.Role == "Consultant 1")
                    {
                        farmListItem.ConsultantContact1 = row.FirstName + " " + row.LastName;
                    }
                    else if (row.Role == "Consultant 2")
                    {
                        farmListItem.ConsultantContact2 = row.FirstName + " " + row.LastName;
                    }
                }
            }

            return farms;
        }
        public static List<GetMainFarmContactsRow> GetMainFarmContacts(this ClientDeviceUser clientDeviceUser, List<Guid> farmIDs)
        {
            var farms = new List<GetMainFarmContactsRow>();
            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder("SELECT farmcontacts.farmid, farmcontacts.farmcontactid,farmcontactroles.cellular,farmcontactroles.role, contacts.firstname, contacts.lastname, contacts.cellular, contacts.email from farmcontacts ");
            sqlBuilder.Append("inner join contacts on farmcontacts.contactid = contacts.contactid and contacts.deleted=0 ");
            sqlBuilder.Append("inner join farmcontactroles on farmcontactroles.farmcontactid = farmcontacts.farmcontactid and farmcontactroles.deleted=0 and (farmcontactroles.role='Main Contact' OR farmcontactroles.role='Consultant 1'  OR farmcontactroles.role='Consultant 2'  ) ");
            sqlBuilder.Append("where farmcontacts.farmid in (");
            List<string> paramNames = new List<string>();
            // Only parameter names go into the SQL text. The loop after the connection opens binds
            // the ids under the same names.
            for (int i = 0; i < farmIDs.Count; i++)
            {
                paramNames.Add($"@farmid{i}");
            }
            sqlBuilder.Append(String.Join(",", paramNames));
            sqlBuilder.Append(")");

            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                using (SQLiteCommand sqlcmd = new SQLiteCommand(sqlBuilder.ToString(), sqlconn))
                {
                    sqlconn.Open();

                    for (int i = 0; i < farmIDs.Count; i++)
                    {
                        sqlcmd.Parameters.AddWithValue($"@farmid{i}", farmIDs[i]);
                    }

                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {

                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    var farmID = (Guid)dr["farmid"];
                                    var farmContactID = (Guid)dr["farmcontactid"];
                                    // The query selects both farmcontactroles.cellular and
                                    // contacts.cellular; this line reads the column named cellular
                                    // in the filled table.
                                    var cellular = (String)dr["cellular"];
                                    var email = (String)dr["email"];
                                    var firstname = (String)dr["firstname"];
                                    var lastname = (String)dr["lastname"];
                                    var role = (string)dr["role"];

                                    var farmContact = new GetMainFarmContactsRow();
                                    farmContact.FarmID = farmID;
                                    farmContact.FarmContactID = farmContactID;
                                    farmContact.Cellular = cellular;
                                    farmContact.Email = email;
                                    farmContact.FirstName = firstname;
                                    farmContact.LastName = lastname;
                                    farmContact.Role = role;

                                    // Checked against the whole list for each row, so a farm with
                                    // two Main Contact rows yields one entry for that role.
                                    if (farms.Any(t => t.FarmID == farmID && t.Role == role) == false)
                                    {
                                        farms.Add(farmContact);
                                    }
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }

            return farms;
        }
        /// <summary>
        /// Returns the given grower's live farms. It uses the same four-way query choice as Farms,
        /// narrowed by ownedbycompanyid, and applies no company archive filter. Every farm is
        /// rebuilt from its farmid alone through the Farm_Desktop id constructor. That is why the
        /// subscribed variants can select only farms.farmid while the others select full rows.
        /// </summary>
        public static List<Farm_Desktop> GrowerFarms(this ClientDeviceUser clientDeviceUser, Company grower, bool OnlySubscribedOrNewFarms, bool IncludeObsolete)
        {
            var farms = new List<Farm_Desktop>();
            var SQLText = "SELECT * FROM farms where farms.deleted=0 and ownedbycompanyid=@ownedbycompanyid order by farmname";
            if (OnlySubscribedOrNewFarms)
            {
                // Returns only farmid, which is enough because each farm is loaded again by its id
                // below.
                SQLText = "SELECT farms.farmid from farms left join farmsubscribers on farms.farmid=farmsubscribers.farmid where ((farmsubscribers.initialized=1) or (farms.newfarm=1)) and farms.deleted=0 and ownedbycompanyid=@ownedbycompanyid order by farmname";
            }

            if (IncludeObsolete == false)
            {
                SQLText = "SELECT * FROM farms inner join farmcontacts on farmcontacts.farmid = farms.farmid where farms.deleted=0 and farmcontacts.deleted=0 and farmcontacts.obsolete=0 and farmcontacts.contactid=@contactid and ownedbycompanyid=@ownedbycompanyid order by farmname";
                if (OnlySubscribedOrNewFarms)
                {
                    SQLText = "SELECT farms.farmid from farms inner join farmcontacts on farmcontacts.farmid = farms.farmid left join farmsubscribers on farms.farmid=farmsubscribers.farmid and farmsubscribers.deleted=0 where ((farmsubscribers.initialized=1) or (farms.newfarm=1)) and farms.deleted=0 and ownedbycompanyid=@ownedbycompanyid and farmcontacts.deleted=0 and farmcontacts.obsolete=0 and farmcontacts.contactid=@contactid order by farmname";
                }
            }
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                sqlconn.Open();
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    // As in Farms, a user without a contact binds a random id, which the queries
                    // joined on farmcontacts do not find.
                    Guid contactid = Guid.NewGuid();
                    if (clientDeviceUser != null)
                        if (clientDeviceUser.Contact != null)
                            contactid = clientDeviceUser.Contact.ContactID;

                    sqlcmd.Parameters.AddWithValue("@contactid", contactid);
                    // grower must be set, since its CompanyID narrows every variant of the query.
                    sqlcmd.Parameters.AddWithValue("@ownedbycompanyid", grower.CompanyID);
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {

                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid farmid = (Guid)dr["farmid"];
                                    var farm = new Farm_Desktop(clientDeviceUser.dbinfo, farmid);
                                    farms.Add(farm);
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return farms;
        }
        /// <summary>
        /// Lists live, non-new farms where the user is a contact and no initialized subscriber
        /// exists, each paired with whether the user's farm contact link is obsolete. The left
        /// outer join combined with "initialized is null" keeps farms with no farmsubscribers row,
        /// and also rows where initialized itself is null. The contact id comes from the user's
        /// ContactID property rather than from the Contact object.
        /// </summary>
        public static List<Tuple<Farm_Desktop, bool>> UnsubscribedFarms(this ClientDeviceUser clientDeviceUser)
        {
            var farms = new List<Tuple<Farm_Desktop,bool>>();
            var SQLText = "SELECT farmcontacts.farmid, farmcontacts.obsolete from farmcontacts inner join contacts on farmcontacts.contactid = contacts.contactid and contacts.contactid=@contactid inner join farms on farms.farmid = farmcontacts.farmid and farms.deleted=0 and (farms.newfarm=0) left outer join farmsubscribers on farmcontacts.farmid=farmsubscribers.farmid where (farmsubscribers.initialized is null) order by farmname";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    sqlconn.Open();
                    // Bound straight from clientDeviceUser.ContactID, without going through
                    // Contact.
                    sqlcmd.Parameters.AddWithValue("@contactid", clientDeviceUser.ContactID);
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {

                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid farmid = (Guid)dr["farmid"];
                                    var farm = new Farm_Desktop(clientDeviceUser.dbinfo, farmid);
                                    // Read as a 64-bit integer, and any non-zero value counts as
                                    // obsolete. This value becomes the Tuple's second item.
                                    Boolean obsolete = ((Int64)dr["obsolete"]) != 0;
                                    farms.Add(new Tuple<Farm_Desktop,bool>(farm,obsolete));
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return farms;
        }
        /// <summary>
        /// Returns farms the user's company holds permissions for but where the user has no
        /// farmcontacts row, leaving out deleted and new farms. The left outer join on the user's
        /// contact id, combined with "farmcontactid is null", keeps only farms without such a row.
        /// With includeArchived false, only active permissions count. Contact must be set, because
        /// its ContactID is read directly.
        /// </summary>
        public static List<Farm_Desktop> CompanyFarms(this ClientDeviceUser clientDeviceUser, bool includeArchived)
        {
            var farmIds = new List<Guid>();
            var farms = new List<Farm_Desktop>();
            // Example: with includeArchived false the where clause reads
            // "(companyfarmpermissions.active=1) and  (farmcontacts.farmcontactid is null)". With
            // true, only the null test remains.
            string excludeArchived = includeArchived == true ? "" : "(companyfarmpermissions.active=1) and ";
            var SQLText = "SELECT companyfarmpermissions.farmid from companyfarmpermissions inner join farms on farms.farmid = companyfarmpermissions.farmid and farms.deleted=0 and (farms.newfarm=0) left outer join farmcontacts on farmcontacts.farmid=companyfarmpermissions.farmid and farmcontacts.contactid=@contactid where " + excludeArchived + " (farmcontacts.farmcontactid is null) order by farmname";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    sqlconn.Open();
                    sqlcmd.Parameters.AddWithValue("@contactid", clientDeviceUser.Contact.ContactID);
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {

                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid farmid = (Guid)dr["farmid"];
                                    // A farm can have several permission rows. farmIds keeps each
                                    // farm once, at the position where it first appears in
                                    // farmname order.
                                    if (farmIds.Contains(farmid) == false)
                                    {
                                        farmIds.Add(farmid);
                                        var farm = new Farm_Desktop(clientDeviceUser.dbinfo, farmid);
                                        farms.Add(farm);
                                    }
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return farms;
        }
        /// <summary>
        /// Returns file references that have no successful instance. failed=0 sits in the join
        /// condition rather than in the where clause, so failed instances do not count. A reference
        /// whose only instance failed is returned, while one with any instance where failed is 0 is
        /// not. Every reference in the user's database is considered.
        /// </summary>
        public static List<FileReference> FileReferencesToDownload(this ClientDeviceUser clientDeviceUser)
        {
            var filereferences = new List<FileReference>();
            var SQLText = "SELECT * FROM filereferences LEFT OUTER JOIN fileinstances on filereferences.filereferenceid = fileinstances.filereferenceid and failed=0 where fileinstances.fileinstanceid is null";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    sqlconn.Open();
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {

                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid fileReferenceID = (Guid)dr["filereferenceid"];
                                    // Each reference is loaded again by its id through
                                    // FileReference's constructor, rather than built from the
                                    // joined row.
                                    var filereference = new FileReference(clientDeviceUser.dbinfo, fileReferenceID);
                                    filereferences.Add(filereference);
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return filereferences;
        }
        /// <summary>
        /// Reads every undeleted notification, newest first. The name of the contact who edited
        /// each one is taken through two left joins, from the edited-by farm contact to its
        /// contact.
        /// </summary>
        public static List<FarmContactNotificationStub> FarmContactNotifications(this ClientDeviceUser clientDeviceUser)
        {
            var result = new List<FarmContactNotificationStub>();
            var SQLText = "SELECT farmcontactnotificationid,notificationdate,farmcontactnotifications.farmcontactid,farmcontactnotifications.editedbyfarmcontactid, farmcontactnotifications.viewed, farmcontactnotifications.description,farmcontactnotifications.notificationtype, farmcontactnotifications.rowid, farmcontactnotifications.notificationpriority, farmcontactnotifications.notificationdate,farmcontactnotifications.rowid, contacts.firstname, contacts.lastname FROM farmcontactnotifications LEFT JOIN farmcontacts ON farmcontacts.farmcontactid = farmcontactnotifications.editedbyfarmcontactid LEFT JOIN contacts ON farmcontacts.contactid = contacts.contactid WHERE farmcontactnotifications.deleted = 0 ORDER BY notificationdate DESC";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    sqlconn.Open();
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    var item = new FarmContactNotificationStub();


                                    item.Description = dr["description"].ToString();
                                    item.FarmContactID = (Guid) dr["farmcontactid"];
                                    item.EditedByFarmContactID = (Guid)dr["editedbyfarmcontactid"];
                                    // Because the joins are left joins, a missing editor gives
                                    // DBNull values, whose ToString is empty, so the name is a
                                    // single space. The ?. operator does not catch DBNull, which
                                    // is not null.
                                    item.FarmContactName = dr["firstname"]?.ToString() + " " + dr["lastname"]?.ToString();
                                    item.FarmContactNotificationID = (Guid) dr["farmcontactnotificationid"];
                                    // Dates are stored as tick counts and read back as UTC
                                    // DateTime values, so the column must hold an integer.
                                    item.NotificationDate = new DateTime((Int64) dr["notificationdate"], DateTimeKind.Utc);
                                    item.NotificationPriority = dr["notificationpriority"].ToString();
                                    item.NotificationType = dr["notificationtype"].ToString();
                                    item.RowID = (Guid)dr["rowid"];
                                    // Any non-zero value counts as viewed.
                                    var viewed = (Int64)dr["viewed"];
                                    item.Viewed = viewed != 0;

                                    result.Add(item);
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns notifications strictly older than olderThan, newest first, so history can be
        /// loaded in pages. Passing the oldest NotificationDate of one page fetches the next. A
        /// maxItems above zero adds a LIMIT; zero or less returns every older row. Example:
        /// maxItems 20 returns at most twenty rows, each dated before olderThan.
        /// </summary>
        public static List<FarmContactNotificationStub> FarmContactNotifications(this ClientDeviceUser clientDeviceUser, DateTime olderThan, Int64 maxItems)
        {
            var result = new List<FarmContactNotificationStub>();
            var SQLText = "SELECT farmcontactnotificationid,notificationdate,farmcontactnotifications.farmcontactid,farmcontactnotifications.editedbyfarmcontactid, farmcontactnotifications.viewed, farmcontactnotifications.description,farmcontactnotifications.notificationtype, farmcontactnotifications.rowid, farmcontactnotifications.notificationpriority, farmcontactnotifications.notificationdate,farmcontactnotifications.rowid, contacts.firstname, contacts.lastname FROM farmcontactnotifications LEFT JOIN farmcontacts ON farmcontacts.farmcontactid = farmcontactnotifications.editedbyfarmcontactid LEFT JOIN contacts ON farmcontacts.contactid = contacts.contactid WHERE farmcontactnotifications.deleted = 0 and farmcontactnotifications.notificationdate < @olderthanticks ORDER BY notificationdate DESC";
            if (maxItems > 0)
            {
                // Appended after ORDER BY, so the limit keeps the newest rows that pass the date
                // test.
                SQLText = SQLText + " LIMIT @maxitems";
            }
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    // Compared by raw Ticks, so the Kind of olderThan is ignored. Since rows are
                    // read back as UTC, the comparison lines up when olderThan is given in UTC.
                    sqlcmd.Parameters.AddWithValue("@olderthanticks", olderThan.Ticks);
                    sqlcmd.Parameters.AddWithValue("@maxitems", maxItems);
                    sqlconn.Open();
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    var item = new FarmContactNotificationStub();


                                    item.Description = dr["description"].ToString();
                                    item.FarmContactID = (Guid)dr["farmcontactid"];
                                    item.EditedByFarmContactID = (Guid)dr["editedbyfarmcontactid"];
                                    item.FarmContactName = dr["firstname"]?.ToString() + " " + dr["lastname"]?.ToString();
                                    item.FarmContactNotificationID = (Guid)dr["farmcontactnotificationid"];
                                    item.NotificationDate = new DateTime((Int64)dr["notificationdate"], DateTimeKind.Utc);
                                    item.NotificationPriority = dr["notificationpriority"].ToString();
                                    item.NotificationType = dr["notificationtype"].ToString();
                                    item.RowID = (Guid)dr["rowid"];
                                    var viewed = (Int64)dr["viewed"];
                                    item.Viewed = viewed != 0;

                                    result.Add(item);
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return result;
        }
        /// <summary>
        /// True when at least one undeleted notification has viewed equal to 0. The query fetches
        /// every matching id and only checks whether any row came back.
        /// </summary>
        public static Boolean NewFarmContactNotificationsAvailable(this ClientDeviceUser clientDeviceUser)
        {
            Boolean available = false;
            var SQLText = "SELECT farmcontactnotificationid FROM farmcontactnotifications WHERE farmcontactnotifications.deleted = 0 and farmcontactnotifications.viewed = 0";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                sqlconn.Open();
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                available = true;
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return available;
        }
        /// <summary>
        /// Lists this device's table data requests in objecttype order. They are read from the
        /// login database, not the user database, and each is loaded again by its id.
        /// </summary>
        public static List<TableDataRequest> TableDataRequests(this ClientDeviceUser clientDeviceUser)
        {
            var result = new List<TableDataRequest>();
            var SQLText = "SELECT * FROM tabledatarequests where clientdeviceid=@clientdeviceid order by objecttype";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.LoginDBInfo.ConnectionString))
            {
                sqlconn.Open();
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    sqlcmd.Parameters.AddWithValue("@clientdeviceid", clientDeviceUser.ClientDeviceID);
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid tableDataRequestID = (Guid)dr["tabledatarequestid"];
                                    var item = new TableDataRequest(clientDeviceUser.LoginDBInfo, tableDataRequestID);

                                    result.Add(item);
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the request for objecttype, creating it if none exists. Every existing request
        /// with that object type whose Errors flag is set is cleared and saved. If several match,
        /// the last one in objecttype order is returned. A new request gets this device's
        /// ClientDeviceID and QueueSeq "0" and is saved straight away.
        /// </summary>
        public static TableDataRequest AddTableDataRequest(this ClientDeviceUser clientDeviceUser, string objecttype)
        {
            TableDataRequest result = null;
            foreach (TableDataRequest req in clientDeviceUser.TableDataRequests())
            {
                // The loop goes on after a match, so every matching request is checked and
                // cleared, not only the first.
                if (req.ObjectType == objecttype)
                {
                    result = req;
                    if (result.Errors == true)
                    {
                        result.Errors = false;
                        result.Save();
                    }
                }
            }
            if (result == null)
            {
                // Created against LoginDBInfo, the same database TableDataRequests reads, so the
                // next call finds it.
                result = new TableDataRequest(clientDeviceUser.LoginDBInfo);
                result.ClientDeviceID = clientDeviceUser.ClientDeviceID;
                result.ObjectType = objecttype;
                result.QueueSeq = "0";
                result.Save();
            }
            return result;
        }
        /// <summary>
        /// Loads every undeleted contact in the user's database, not only the user's own, each
        /// built from its row.
        /// </summary>
        public static List<Contact> Contacts(this ClientDeviceUser clientDeviceUser)
        {
            var result = new List<Contact>();
            var SQLText = "SELECT * FROM contacts where deleted=0";
            using (SQLiteConnection sqlconn = new SQLiteConnection(clientDeviceUser.dbinfo.ConnectionString))
            {
                sqlconn.Open();
                using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                {
                    using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(sqlcmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        if (dt != null)
                        {
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    Guid contactid = (Guid)dr["contactid"];
                                    var contact = new Contact(clientDeviceUser.dbinfo);
                                    contact.LoadFromDataRow(dr);

                                    result.Add(contact);
                                }
                            }
                        }
                        sda.Dispose();
                    }
                    sqlcmd.Dispose();
                }
                sqlconn.Close();
                sqlconn.Dispose();
            }

            return result;
        }
        /// <summary>
        /// Returns open field work orders for farms where the user's contact holds a live farm
        /// contact link through companyfarmresponsibilities. An order is open when none of
        /// completed, completedwithchanges, cancelledbyfarmer and cancelledbyconsultant is set. The
        /// database comes from UserDB rather than dbinfo, and Contact must be set.
        /// </summary>
        public static List<FieldWorkOrder> FieldWorkOrders(this ClientDeviceUser clientDeviceUser)
        {
            DBInfo dbinfo = clientDeviceUser.UserDB.dbinfo;
            var result = new List<FieldWorkOrder>();
            var fieldworkorderids = new List<Guid>();
            string SQLText = "";
            // The subquery finds undeleted orders whose planting lies on such a farm. The outer
            // select applies the open-state tests and returns full rows for LoadFromDataRow.
            SQLText = "SELECT fieldworkorders.* from fieldworkorders where completed=0 and completedwithchanges=0 and cancelledbyfarmer=0 and cancelledbyconsultant=0 and fieldworkorderid in (select fieldworkorders.fieldworkorderid from fieldworkorders inner join cropplantings on cropplantings.cropplantingid = fieldworkorders.cropplantingid and fieldworkorders.deleted=0  inner join companyfarmresponsibilities on cropplantings.farmid == companyfarmresponsibilities.farmid and companyfarmresponsibilities.deleted=0 inner join farmcontacts on farmcontacts.farmcontactid = companyfarmresponsibilities.farmcontactid  and farmcontacts.deleted=0 where farmcontacts.contactid = @contactid)";
            // Locking on typeof(DatabaseLocker) makes this read wait for, and hold off, any other
            // code in the process that locks the same type object.
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection sqlconn = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    sqlconn.Open();
                    using (SQLiteCommand sqlcmd = new SQLiteCommand(SQLText, sqlconn))
                    {
                        sqlcmd.Parameters.AddWithValue("@contactid", clientDeviceUser.Contact.ContactID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlcmd))
                            {
                                sda.Fill(dt);
                                if (dt != null)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The id is parsed from its string form, which works
                                        // whether the column comes back as a Guid or as text.
                                        Guid fieldWorkOrderID = new Guid(dr["fieldworkorderid"].ToString());
                                        fieldworkorderids.Add(fieldWorkOrderID);
                                        FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(dbinfo);
                                        fieldWorkOrder.LoadFromDataRow(dr);

                                        result.Add(fieldWorkOrder);

                                    }
                                }
                            }
                        }
                    }
                    sqlconn.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// Creates and saves a new device user against the login database, with a fresh
        /// ClientDeviceID on every call. SyncAllFarms is false only for SyncAllMode.PickFarms.
        /// SyncType is "AllPossible" when SyncAllMode is the enum's zero value and "All" for any
        /// other value. FarmIDs is stored as passed.
        /// </summary>
        public static ClientDeviceUser AddNewUser(DBInfo loginDBInfo, Guid userID, String UserName, String ServerName, Guid contactID, String UserDescription, SyncAllMode SyncAllMode, List<Guid> FarmIDs)
        {
            var result = new ClientDeviceUser( loginDBInfo, new ClientDeviceUserLoginSettings())
            {
                UserID = userID,
                UserName = UserName,
                ClientDeviceID = Guid.NewGuid(),
                ContactID = contactID,
                ServerName = ServerName,
                UserDescription = UserDescription,
                SyncAllFarms = (SyncAllMode == SyncAllMode.PickFarms) ? false : true
            };
            if (SyncAllMode == 0)
            {
                result.SyncType = "AllPossible";
            }
            else
            {
                result.SyncType = "All";
            }
            result.FarmsToSync = FarmIDs;
            result.Save();
            return result;
        }
        /// <summary>
        /// Fetches these items from the server through the user's server connection and copies each
        /// received one into a new LorbeBex. A null response, or one flagged with Errors, gives an
        /// empty list instead of an exception. Because of ConfigureAwait(false), the copying may
        /// run away from the caller's context.
        /// </summary>
        public static async Task<List<ILorbeBex>> LorbeBexes(this ClientDeviceUser clientDeviceUser)
        {
            var serverConnection = clientDeviceUser.GetSRServerConnection();
            var lorbeBexes = new List<ILorbeBex>();
            var result = await serverConnection.GetLorbeBexes().ConfigureAwait(false);
            if (result == null)
            {
                return lorbeBexes;
            }
            if (result.Errors == true)
            {
                return lorbeBexes;
            }

            // A successful response with a null LorbeBexes collection throws here.
            foreach (var receivedLorbeBex in result.LorbeBexes)
            {
                var lorbeBex = new LorbeBex();
                lorbeBex.City = receivedLorbeBex.City;
                lorbeBex.Country = receivedLorbeBex.Country;
                lorbeBex.Latitude = receivedLorbeBex.Latitude;
                lorbeBex.Longitude = receivedLorbeBex.Longitude;
                lorbeBex.LandLocation = receivedLorbeBex.LandLocation;
                lorbeBex.LastKnownDateTicks = receivedLorbeBex.LastKnownDateTicks;
                // The received LegalFieldBoundaryWKT value is stored in the local property spelled
                // LegalFieldBoundryWKT.
                lorbeBex.LegalFieldBoundryWKT = receivedLorbeBex.LegalFieldBoundaryWKT;
                lorbeBex.Notes = receivedLorbeBex.Notes;
                lorbeBex.State = receivedLorbeBex.State;
                lorbeBex.LorbeBexName = receivedLorbeBex.LorbeBexName;

                lorbeBexes.Add(lorbeBex);
            }
            return lorbeBexes;
        }

    }
}
