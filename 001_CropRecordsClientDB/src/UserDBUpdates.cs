/*
 * Brings a user's local SQLite database schema forward one numbered step per public method, all
 * through the UserDB given to the constructor. Steps 03 to 19 write their own CREATE or ALTER text
 * and run it inside a transaction (two for Update12) on a new connection built from that UserDB's
 * connection string, ignoring a SQLiteException only when its message contains one expected
 * phrase. Most later steps have model classes append statements to a list, hand it to
 * RunChangesToMake, ignore any SQLiteException and rethrow other errors, then often call the
 * model's ReDownloadData with a ClientDeviceUser. No step checks or records whether it already
 * ran, so order and repetition are up to the caller.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB.Models;
namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds only the UserDB reference, and every method builds its statement list in a local
    /// variable, so nothing carries over from one step to the next through this object.
    /// </summary>
    public class UserDBUpdates
    {
        /// <summary>
        /// Supplies dbinfo.ConnectionString to the transactional steps and RunChangesToMake to the
        /// batched ones; it is assigned only in the constructor and never replaced.
        /// </summary>
        UserDB _userDb;

        /// <summary>
        /// Stores the reference without checking it. A null userDb is noticed only when a step
        /// reads _userDb, and in most steps the resulting NullReferenceException is not a
        /// SQLiteException, so it is rethrown to the caller.
        /// </summary>
        public UserDBUpdates(UserDB userDb)
        {
            _userDb = userDb;
        }

        /// <summary>
        /// Creates the fieldworkorderpriorities table keyed by fieldworkorderid, so a work order
        /// can have at most one priority row; inserting a second row for the same id fails on
        /// fieldworkorderpriorities_pkey. If the table is already there, the CREATE raises a
        /// SQLiteException carrying SQLite's "table ... already exists" text, which the catch below
        /// matches and swallows, so running the step twice is harmless.
        /// </summary>
        public bool Update03_Create_FieldWorkOrderPriority_Table()
        {
			// Never set to true anywhere in this class, so the method returns false whenever it
			// returns normally; the result cannot tell a caller whether the table was created now
			// or was already present.
			bool reinsertResults = false;
			try
			{
                // The list lets one execute loop handle any number of statements; here it holds a
                // single CREATE.
                List<string> sqlList = new List<string>();
                // GUID matches none of SQLite's affinity keywords, so these columns get NUMERIC
                // affinity, while System.Data.SQLite uses the declared name GUID to map values to
                // System.Guid. deleted, priority and sortorder become 0 for rows that omit them.
                sqlList.Add("CREATE TABLE fieldworkorderpriorities(fieldworkorderid GUID NOT NULL,deleted INTEGER DEFAULT 0,priority INTEGER default 0,sortorder INTEGER default 0,prioritydescription Text,CONSTRAINT fieldworkorderpriorities_pkey PRIMARY KEY (fieldworkorderid));");

                // A fresh connection is opened from the UserDB connection string instead of
                // reusing one, and the using block closes it even when a statement throws.
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					// Every statement in the list shares this transaction: if one throws, the
					// transaction is disposed without Commit and any statement already run in it
					// is rolled back.
					using (var transaction = sqlString.BeginTransaction())
					{
						// Statements run in list order, which matters for steps whose later
						// statements depend on earlier ones.
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						// Reached only after every statement succeeded; skipping it would let the
						// disposal of the transaction discard the work.
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                // Only SQLite errors are candidates for being ignored; any other exception type,
                // for example a NullReferenceException from a null _userDb, goes to the else
                // branch and is rethrown.
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // Matching on message text rather than an error code means only a failure
                    // whose text names this one table is ignored; any other SQLite error is
                    // rethrown with its original stack by the bare throw.
                    if (!ex.Message.Contains("table fieldworkorderpriorities already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Creates companycrophealths, one row per companycrophealthid with a required companyid
        /// link, using the same single-transaction pattern as Update03 and tolerating only the
        /// already-exists message for this table.
        /// </summary>
        public bool Update04_Create_CompanyCropHealths_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                // crophealthname is plain TEXT with SQLite's default binary collation, so lookups
                // by name are case-sensitive, unlike the NOCASE columns added in later steps.
                sqlList.Add("CREATE TABLE companycrophealths(companycrophealthid GUID NOT NULL,companyid GUID NOT NULL,crophealthname TEXT,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT companycrophealths_pkey PRIMARY KEY (companycrophealthid));");

                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // A SQLiteException for any other reason, such as a locked database file, does
                    // not contain this phrase and propagates after the transaction is rolled back.
                    if (!ex.Message.Contains("table companycrophealths already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Adds seven text columns to cropplantingyields and then blanks them for existing rows.
        /// The seven ALTERs and the UPDATE share one transaction, so if any of the eight statements
        /// fails, every column added earlier in this run is rolled back and the table is left as it
        /// was.
        /// </summary>
        public bool Update05_ALTER_CropPlantingYield_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                //add the columns
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN bushelweight Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN dockage Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN percentgreen Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN percentfusarium Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN totalquantity Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN totalquantityunit Text COLLATE NOCASE");
                // COLLATE NOCASE makes equality and ORDER BY on these columns ignore ASCII letter
                // case, so 'Kg' and 'kg' compare equal in bushelweightunit. SQLite's ADD COLUMN
                // with no DEFAULT leaves existing rows NULL in the new column, which is why the
                // UPDATE queued after the last ALTER rewrites all seven columns to '' on every
                // existing row.
                sqlList.Add("ALTER TABLE cropplantingyields ADD COLUMN bushelweightunit Text COLLATE NOCASE");
                //set the columns to be empty strings
                sqlList.Add("UPDATE cropplantingyields SET bushelweight='', bushelweightunit='',dockage='',percentgreen='',percentfusarium='',totalquantity='',totalquantityunit=''");

                // The UPDATE must stay behind the ALTERs in the list: it names all seven new
                // columns, and run earlier it would fail on a missing column and roll back the
                // whole step.
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // The tolerated phrase names the table; an error raised by an ALTER or by the
                    // UPDATE is swallowed only if its text contains that phrase, otherwise it is
                    // rethrown and the rolled-back columns remain absent.
                    if (!ex.Message.Contains("table cropplantingyields already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

                
        /// <summary>
        /// Creates fieldvrdefaults with fieldid as the primary key, so each field holds at most one
        /// default prescription row; mapfilereferenceid is NOT NULL with no default, so every
        /// insert must supply it, while prescriptionjson and prescriptionformat are free TEXT.
        /// </summary>
        public bool Update06_Create_FieldVRDefaults_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("CREATE TABLE fieldvrdefaults(fieldid GUID NOT NULL,mapfilereferenceid GUID NOT NULL,prescriptionjson TEXT,prescriptionformat TEXT,deleted INTEGER DEFAULT 0,CONSTRAINT fieldvrdefaults_pkey PRIMARY KEY (fieldid));");

                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("table fieldvrdefaults already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        
        /// <summary>
        /// Creates six zone-configuration tables in one transaction: zoneconfigs and five link
        /// tables that each pair a crop, crop variety, weed, herbicide or farm id with a
        /// zoneconfigid. No FOREIGN KEY or REFERENCES clause is declared, so SQLite does not check
        /// that a zoneconfigid stored in a link table exists in zoneconfigs.
        /// </summary>
        public bool Update07_Create_ZoneConfigs_Tables()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                // zoneconfigname is NOCASE, so two configs named 'North' and 'north' compare equal
                // in queries, but nothing here makes the name unique; only zoneconfigid is keyed.
                sqlList.Add("CREATE TABLE zoneconfigs(zoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,zoneconfigname TEXT COLLATE NOCASE,description TEXT,abbrev TEXT,CONSTRAINT zoneconfigs_pkey PRIMARY KEY (zoneconfigid));");
                sqlList.Add("CREATE TABLE cropzoneconfigs(cropzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT cropzoneconfigs_pkey PRIMARY KEY (cropzoneconfigid));");
                sqlList.Add("CREATE TABLE cropvarietyzoneconfigs(cropvarietyzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropvarietyid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT cropvarietyzoneconfigs_pkey PRIMARY KEY (cropvarietyzoneconfigid));");
                sqlList.Add("CREATE TABLE weedzoneconfigs(weedzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,weedid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT weedzoneconfigs_pkey PRIMARY KEY (weedzoneconfigid));");
                sqlList.Add("CREATE TABLE herbicidezoneconfigs(herbicidezoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,herbicideid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT herbicidezoneconfigs_pkey PRIMARY KEY (herbicidezoneconfigid));");
                sqlList.Add("CREATE TABLE farmzoneconfigs(farmzoneconfigid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,farmid GUID NOT NULL,zoneconfigid GUID NOT NULL,CONSTRAINT farmzoneconfigs_pkey PRIMARY KEY (farmzoneconfigid));");

                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // Only the zoneconfigs message is tolerated. Traced: if zoneconfigs exists,
                    // the first CREATE fails, nothing is kept and the error is swallowed; if
                    // zoneconfigs is new but weedzoneconfigs already exists, the fourth CREATE
                    // fails with a message naming weedzoneconfigs, the first three CREATEs are
                    // rolled back and the exception is rethrown.
                    if (!ex.Message.Contains("table zoneconfigs already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        
        /// <summary>
        /// Creates equipmentmanufacturers and partcategories in one transaction; both carry
        /// sortorder, deleted and obsolete integers defaulting to 0 and NOCASE text for their names
        /// or categories.
        /// </summary>
        public bool Update08_Create_Equipment1_Tables()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("CREATE TABLE equipmentmanufacturers(equipmentmanufacturerid GUID NOT NULL,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,manufacturer Text COLLATE NOCASE,category Text COLLATE NOCASE,CONSTRAINT equipmentmanufacturers_pkey PRIMARY KEY (equipmentmanufacturerid));");
                sqlList.Add("CREATE TABLE partcategories(partcategoryid GUID NOT NULL,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,category Text COLLATE NOCASE,CONSTRAINT partcategories_pkey PRIMARY KEY (partcategoryid));");

                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // Only the equipmentmanufacturers message is accepted, so if partcategories
                    // alone already exists the second CREATE fails, the first is rolled back, and
                    // the exception reaches the caller.
                    if (!ex.Message.Contains("table equipmentmanufacturers already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        
        /// <summary>
        /// Adds six columns to farms and three to fields, each group followed by an UPDATE that
        /// fills every existing row. All eleven statements share one transaction, so the farms and
        /// fields changes are kept or rolled back together.
        /// </summary>
        public bool Update09_ALTER_FarmAndField_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                //modify the farm_DB
                sqlList.Add("ALTER TABLE farms ADD COLUMN filesyncdirectoryname Text COLLATE NOCASE");
                // Existing farms rows receive 0 from the DEFAULT as soon as the column is added;
                // the UPDATE below sets testfarm and listindirectory to 0 again alongside the text
                // columns, which otherwise start as NULL.
                sqlList.Add("ALTER TABLE farms ADD COLUMN testfarm INTEGER DEFAULT 0");
                sqlList.Add("ALTER TABLE farms ADD COLUMN country Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE farms ADD COLUMN province Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE farms ADD COLUMN city Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE farms ADD COLUMN listindirectory INTEGER DEFAULT 0");
                // Runs only after all six farms ALTERs in the list so every column it names
                // exists; moved earlier, it would fail and roll back the whole step.
                sqlList.Add("UPDATE farms SET filesyncdirectoryname='', testfarm=0,country='',province='',city='',listindirectory=0");
                //modify the field_DB
                sqlList.Add("ALTER TABLE fields ADD COLUMN filesyncdirectoryname Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE fields ADD COLUMN vrwarnings Text COLLATE NOCASE");
                sqlList.Add("ALTER TABLE fields ADD COLUMN testfield INTEGER DEFAULT 0");
                // Same ordering rule for fields: this UPDATE must stay after the three fields
                // ALTERs it writes to.
                sqlList.Add("UPDATE fields SET filesyncdirectoryname='', vrwarnings='',testfield=0");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // A SQLiteException is swallowed only when its message contains this exact
                    // phrase; any other SQLite error propagates after the rollback.
                    if (!ex.Message.Contains("could not alter farm or fields table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        
        /// <summary>
        /// Creates fieldowners, one row per fieldownerid linking a fieldid and a companyid with an
        /// ownername and a REAL percentage defaulting to 0.0. fieldid is not part of the key, so a
        /// field may have several owner rows; nothing here makes their percentages add up to any
        /// total.
        /// </summary>
        public bool Update10_Create_FieldOwners_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("CREATE TABLE fieldowners(fieldownerid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,companyid GUID NOT NULL,ownername Text,percentage REAL DEFAULT 0.0,CONSTRAINT fieldowners_pkey PRIMARY KEY (fieldownerid));");

                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("table fieldowners already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        
        /// <summary>
        /// Adds farms.utmzone and sets it to '' on every existing row in the same transaction, so
        /// rows created before this step read as '' rather than NULL.
        /// </summary>
        public bool Update11_Modify_Farms_Table2()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                //modify the farm_DB
                sqlList.Add("ALTER TABLE farms ADD COLUMN utmzone Text COLLATE NOCASE");
                sqlList.Add("UPDATE farms SET utmzone=''");
                // Both statements run on one connection in one transaction; if the UPDATE failed,
                // the new column would be rolled back with it.
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("could not alter farm table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        
        /// <summary>
        /// Replaces the equipment table outright. The DROP runs and commits in its own transaction,
        /// then the CREATE runs in a second transaction on the same open connection, so rows in the
        /// old table are gone once the first commit returns. Because the commits are separate, a
        /// failure during the CREATE does not bring the dropped table back.
        /// </summary>
        public bool Update12_ReplaceEquipmentTable()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                // IF EXISTS keeps the drop from failing on a database that has no equipment table
                // yet, so the step also works on a fresh file.
                sqlList.Add("DROP TABLE IF EXISTS equipment " );

                List<string> sqlList2 = new List<string>();
                // Apart from the GUID key and the three integers deleted, mfgyear and active,
                // every column is NOCASE text, so measurements such as weight, length and
                // wheelbase are stored as strings and compare as text, not numbers.
                sqlList2.Add("CREATE TABLE equipment(equipmentid GUID NOT NULL,deleted INTEGER DEFAULT 0,equipmentname TEXT COLLATE NOCASE,description TEXT COLLATE NOCASE,equipmenttype TEXT COLLATE NOCASE,mfgyear INTEGER DEFAULT 0,manufacturer TEXT COLLATE NOCASE,model TEXT COLLATE NOCASE,serialnumber TEXT COLLATE NOCASE,engine TEXT COLLATE NOCASE,transmission TEXT COLLATE NOCASE,tires TEXT COLLATE NOCASE,engineoil TEXT COLLATE NOCASE,transmissionfluid TEXT COLLATE NOCASE,notes TEXT COLLATE NOCASE,platenumber TEXT COLLATE NOCASE,condition TEXT COLLATE NOCASE,enginesize TEXT COLLATE NOCASE,ownership TEXT COLLATE NOCASE,fuel TEXT COLLATE NOCASE,coolant TEXT COLLATE NOCASE,active INTEGER DEFAULT 0,meter1 TEXT COLLATE NOCASE,meter2 TEXT COLLATE NOCASE,vin TEXT COLLATE NOCASE,category TEXT COLLATE NOCASE,oilfilter TEXT COLLATE NOCASE,airfilter TEXT COLLATE NOCASE,fuelfilter TEXT COLLATE NOCASE,weight TEXT COLLATE NOCASE,length TEXT COLLATE NOCASE,width TEXT COLLATE NOCASE,height TEXT COLLATE NOCASE,wheelbase TEXT COLLATE NOCASE,axles TEXT COLLATE NOCASE,CONSTRAINT equipment_pkey PRIMARY KEY (equipmentid));");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
					// The second transaction starts only after the first has committed and been
					// disposed, which is what allows a new transaction on the same connection.
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList2)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
			catch (Exception ex)
			{
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    // As with the other inline steps, only a SQLiteException whose message
                    // contains this phrase is swallowed; other SQLite errors and all non-SQLite
                    // exceptions are rethrown.
                    if (!ex.Message.Contains("could not alter equipment table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        /// <summary>
        /// Creates equipmentmaintenance, one row per record tied to an equipmentid. farmcontactid
        /// and equipmentworkorderid are NOT NULL with no default, so every insert must supply both;
        /// the seven REAL cost and tax columns default to 0.0, and datefrom and dateto are integers
        /// defaulting to 0.
        /// </summary>
        public bool Update13_CreateEquipmentMaintenanceTable()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("CREATE TABLE equipmentmaintenance(equipmentmaintenanceid GUID NOT NULL,deleted INTEGER DEFAULT 0,equipmentid GUID NOT NULL,maintenancetype TEXT COLLATE NOCASE,datefrom INTEGER DEFAULT 0,dateto INTEGER DEFAULT 0,description TEXT COLLATE NOCASE,notes TEXT COLLATE NOCASE,cost REAL DEFAULT 0.0,performedby TEXT COLLATE NOCASE,farmcontactid GUID NOT NULL,cost2 REAL DEFAULT 0.0,cost3 REAL DEFAULT 0.0,vendor TEXT COLLATE NOCASE,equipmentworkorderid GUID NOT NULL,tax1 REAL DEFAULT 0.0,tax2 REAL DEFAULT 0.0,partscost REAL DEFAULT 0.0,labourcost REAL DEFAULT 0.0,CONSTRAINT equipmentmaintenance_pkey PRIMARY KEY (equipmentmaintenanceid));");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
			catch (Exception ex)
			{
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("table equipmentmaintenance already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Creates equipmentfuel for fill-up records per equipmentid. fueltimestamp is an integer
        /// defaulting to 0; quantity, price, machinehours, totalcost, tax1 and tax2 are REAL
        /// defaulting to 0.0; farmcontactid must be supplied on insert.
        /// </summary>
        public bool Update14_CreateEquipmentFuelTable()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("CREATE TABLE equipmentfuel(equipmentfuelid GUID NOT NULL,deleted INTEGER DEFAULT 0,equipmentid GUID NOT NULL,fueltimestamp INTEGER DEFAULT 0,quantity REAL DEFAULT 0.0,quantityunit TEXT COLLATE NOCASE,price REAL DEFAULT 0.0,priceunit TEXT COLLATE NOCASE,machinehours REAL DEFAULT 0.0,vendor TEXT COLLATE NOCASE,filledby TEXT COLLATE NOCASE,farmcontactid GUID NOT NULL,fueltype TEXT COLLATE NOCASE,notes TEXT COLLATE NOCASE,description TEXT COLLATE NOCASE,transactionnumber TEXT COLLATE NOCASE,totalcost REAL DEFAULT 0.0,tax1 REAL DEFAULT 0.0,tax2 REAL DEFAULT 0.0,CONSTRAINT equipmentfuel_pkey PRIMARY KEY (equipmentfuelid));");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
			catch (Exception ex)
			{
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("table equipmentfuel already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Adds crops.country as plain TEXT without NOCASE, so comparisons on it are
        /// case-sensitive, and fills it with '' for existing rows in the same transaction.
        /// </summary>
        public bool Update15_Modify_Crops_Table1()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("ALTER TABLE crops ADD COLUMN country Text ");
                sqlList.Add("UPDATE crops SET country=''");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("could not alter crops table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Same pattern for weeds: country is added with binary collation and set to '' on every
        /// row that existed before the step.
        /// </summary>
        public bool Update16_Modify_Weeds_Table1()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("ALTER TABLE weeds ADD COLUMN country Text ");
                sqlList.Add("UPDATE weeds SET country=''");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("could not alter weeds table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Same pattern for herbicides: the ALTER and the blanking UPDATE run together, so a failed
        /// UPDATE also removes the column again.
        /// </summary>
        public bool Update17_Modify_Herbicides_Table1()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("ALTER TABLE herbicides ADD COLUMN country Text ");
                sqlList.Add("UPDATE herbicides SET country=''");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("could not alter herbicides table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        /// <summary>
        /// Adds companies.filesyncdirectoryname as NOCASE text and blanks it for existing rows;
        /// after Update09 and this step, companies, farms and fields each carry a column of this
        /// name.
        /// </summary>
        public bool Update18_Modify_Companies_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();
                sqlList.Add("ALTER TABLE companies ADD COLUMN filesyncdirectoryname Text COLLATE NOCASE");
                sqlList.Add("UPDATE companies SET filesyncdirectoryname=''");
                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {
					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("could not alter companies table"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }


        /// <summary>
        /// Creates insecticidegroups with a sortorder and a free-text name; only insecticidegroupid
        /// is keyed, so duplicate names are not rejected.
        /// </summary>
        public bool Update19_Add_InsecticideGroups_Table()
        {
			bool reinsertResults = false;
			try
			{
                List<string> sqlList = new List<string>();

                sqlList.Add("CREATE TABLE insecticidegroups(insecticidegroupid GUID NOT NULL,deleted INTEGER DEFAULT 0,sortorder INTEGER DEFAULT 0,insecticidegroupname Text,CONSTRAINT insecticidegroups_pkey PRIMARY KEY (insecticidegroupid));");

                using (var sqlString = new System.Data.SQLite.SQLiteConnection(_userDb.dbinfo.ConnectionString))
                {

					sqlString.Open();
					using (var transaction = sqlString.BeginTransaction())
					{
						foreach (string sql in sqlList)
						{
							using (var command = new System.Data.SQLite.SQLiteCommand(sql, sqlString))
							{
								command.ExecuteNonQuery();
							}
						}
						transaction.Commit();
					}
				}
			}
            catch (Exception ex)
            {
                if (ex is System.Data.SQLite.SQLiteException)
                {
                    if (!ex.Message.Contains("table insecticidegroups already exists"))
                    {
						throw;
					}
				}
				else
				{
					throw;
				}
			}
			return reinsertResults;
        }

        /// <summary>
        ///     Adds Airdrill and Air Cart config tables 
        /// </summary>
        public bool Update20_AddAirDrillConfigTables()
		{
			bool reinsertResults = false;

            // From here on, statements are not written inline: each model's static CreateTable
            // appends its text to sqlList, and the whole list goes to RunChangesToMake in one
            // call. The calls append in the order listed, template and lookup tables first, then
            // per-unit tables such as AirDrill_DB and FertilizingUnitConfig_DB, and that list
            // order is what RunChangesToMake receives.
            try
            {
                List<string> sqlList = new List<string>();

                Models.AirDrillTemplate_DB.CreateTable(sqlList);
                Models.AirDrillType_DB.CreateTable(sqlList);
                Models.AirDrillOpenerType_DB.CreateTable(sqlList);
                Models.AirDrillOpenerWidth_DB.CreateTable(sqlList);
                Models.AirDrillPackerType_DB.CreateTable(sqlList);
                Models.AirDrillFertPlacement_DB.CreateTable(sqlList);
                Models.AirCartTemplate_DB.CreateTable(sqlList);
                Models.AirCartTemplateMachineController_DB.CreateTable(sqlList);
                Models.AirCartTemplateTankConfiguration_DB.CreateTable(sqlList);

                Models.FertilizingUnitTemplate_DB.CreateTable(sqlList);
                Models.FertilizingUnitTemplateMachineController_DB.CreateTable(sqlList);
                Models.FertilizingUnitTemplateFertilizerMeter_DB.CreateTable(sqlList);
                Models.FertilizerMeter_DB.CreateTable(sqlList);
                Models.FertilizerMeterType_DB.CreateTable(sqlList);
                Models.FertilizerApplicatorType_DB.CreateTable(sqlList);

                Models.AirDrill_DB.CreateTable(sqlList);
                Models.AirDrillConfig_DB.CreateTable(sqlList);
                Models.AirCarts_DB.CreateTable(sqlList);
                Models.AirCartMachineControllers_DB.CreateTable(sqlList);
                Models.AirCartTankConfigurations_DB.CreateTable(sqlList);
                Models.FertilizingUnit_DB.CreateTable(sqlList);
                Models.FertilizingUnitConfig_DB.CreateTable(sqlList);

                // The step opens no connection or transaction of its own; batching and connection
                // handling belong to RunChangesToMake.
                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                // Any SQLiteException, not just an already-exists one, ends the step with false,
                // so the caller cannot tell from this method whether all tables were created;
                // exceptions of other types still propagate.
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }
        /// <summary>
        ///     Recreates AirDrills Table 
        /// </summary>
        public bool Update21_RecreateAirDrillsTable_AndModifyAirDrillTemplates()
        {
            bool reinsertResults = false;

            // Builds one batch in a fixed order: AirDrill_DB.Update1's statements, then two drop
            // statements, then AirDrillTemplate_DB.Update1's statements, all passed to
            // RunChangesToMake in a single call.
            try
            {
                List<string> sqlList = new List<string>();

                Models.AirDrill_DB.Update1(sqlList);

                //do not save these
                sqlList.Add("DROP TABLE IF EXISTS airdrilltemplatedrillwidths");
                // IF EXISTS makes both drops harmless on databases that never had these tables.
                sqlList.Add("DROP TABLE IF EXISTS airdrilltemplaterowspacings");

                Models.AirDrillTemplate_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Queues AirCartTankConfigurations_DB.Update1 and runs it; no data is fetched again
        /// afterwards, which differs from many later steps that take a ClientDeviceUser.
        /// </summary>
        public bool Update22_AddColumnToAirCartTankConfiguration()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.AirCartTankConfigurations_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }



        /// <summary>
        /// Creates the table behind FarmSeedRateCalc_DB through its CreateTable and runs it as a
        /// one-model batch.
        /// </summary>
        public bool Update23_AddFarmSeedRateCalcs()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FarmSeedRateCalc_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        //plant stands
        public bool Update24_AddCropPlantStands()
        {
            bool reinsertResults = false;

            try
            {
                // Crop_DB is referenced without the Models prefix and resolves through the
                // namespace or the Models using directive; its Update1 statements are the only
                // ones in this batch.
                List<string> sqlList = new List<string>();

                Crop_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Combines SoilTest_DB.Update1 and SoilTestSampleName_DB.Update1 into one list, so both
        /// models' statements reach RunChangesToMake together, soil test statements first.
        /// </summary>
        public bool Update25_AddIndexingToSoilTests()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                SoilTest_DB.Update1(sqlList);
                SoilTestSampleName_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }



        /// <summary>
        /// Runs two batches in sequence: FertilizingUnitConfig_DB.Update1's statements first, then
        /// a fresh CreateTable for the same model. A SQLiteException in the first batch skips the
        /// second entirely.
        /// </summary>
        public bool Update26_RecreateFertilizingUnitConfigTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();
                Models.FertilizingUnitConfig_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);

                // Clearing before reuse keeps the first batch from being sent again; the second
                // RunChangesToMake call sees only the CreateTable text.
                sqlList.Clear();
                Models.FertilizingUnitConfig_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies Company_DB.Update1 as a single-model batch.
        /// </summary>
        public bool Update27_ModifyCompanyTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Only FertilizingUnit_DB.Update1 is queued here.
        /// </summary>
        public bool Update28_ModifyFertilizingUnitandFertilizingUnitTemplateTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilizingUnit_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates three plant stand tables, observations, reports and the report-observation link,
        /// in one batch in that order.
        /// </summary>
        public bool Update29_AddPlantStands()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.PlantStandObservation_DB.CreateTable(sqlList);
                Models.PlantStandReport_DB.CreateTable(sqlList);
                Models.PlantStandReportObservation_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies PlantStandObservation_DB.Update1, which builds on the table created in Update29.
        /// </summary>
        public bool Update30_UpdatePlantStands()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.PlantStandObservation_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Queues six tables in one list: report, report-fields and maps tables for swat maps, then
        /// the same three for bay maps.
        /// </summary>
        public bool Update31_AddSwatAndBayMapsTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SwatMapReports_DB.CreateTable(sqlList);
                Models.SwatMapReportFields_DB.CreateTable(sqlList);
                Models.SwatMaps_DB.CreateTable(sqlList);

                Models.BayMapReports_DB.CreateTable(sqlList);
                Models.BayMapReportFields_DB.CreateTable(sqlList);
                Models.BayMaps_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies FertilizingUnit_DB.Update2, the next FertilizingUnit_DB step after Update28's
        /// Update1.
        /// </summary>
        public bool Update32_ModifyFertilizingUnitTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilizingUnit_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies Field_DB.Update1 alone.
        /// </summary>
        public bool Update33_AddLandFormsToFieldsTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Field_DB.Update1(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates two farm-level tables, FarmSeedingRates_DB's and FarmFertilizerRateLimits_DB's,
        /// in one batch.
        /// </summary>
        public bool Update34_AddFarmSeedingRatesAndFarmFertilizerRateLimits()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FarmSeedingRates_DB.CreateTable(sqlList);
                Models.FarmFertilizerRateLimits_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates VR zone observation, report and report-observation tables together, mirroring
        /// the three-table shape used for plant stands in Update29.
        /// </summary>
        public bool Update35_AddVRZoneObservationsAndReports()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VRZoneObservation_DB.CreateTable(sqlList);
                Models.VRZoneReport_DB.CreateTable(sqlList);
                Models.VRZoneReportObservation_DB.CreateTable(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// CompanyVRCropType_DB is reached through the Models.VariableRate namespace; its
        /// CreateTable is queued before CompanyFertilizerLimit_DB's.
        /// </summary>
        public bool Update36_AddCompanyFertlizerLimitAndCompanyVRCropTypes()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VariableRate.CompanyVRCropType_DB.CreateTable(sqlList);
                Models.CompanyFertilizerLimit_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies Field_DB.Update2, the field step after Update33's Update1.
        /// </summary>
        public bool Update37_AddPolygonIDToFieldsTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Field_DB.Update2(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the table managed by SoilSurveyPolygonCache_DB as a single-model batch.
        /// </summary>
        public bool Update38_SoilSurveyCreatePolygonCache()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSurveyPolygonCache_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }



        /// <summary>
        /// Applies CompanyVRCropType_DB.Update1 to the table created in Update36.
        /// </summary>
        public bool Update39_AddColumnsToCompanyVRCropTypesTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VariableRate.CompanyVRCropType_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the LandFormMod_DB table on its own.
        /// </summary>
        public bool Update40_AddLandFormModTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.LandFormMod_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Queues eight update calls across seven models, CropVariety_DB contributing both Update1
        /// and Update2, and sends them as one batch, so one SQLiteException anywhere ends the step
        /// with false for all of them.
        /// </summary>
        public bool Update41_AddIndexingToCropPlantingAndCropPlantingVarietyTable2()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlanting_DB.Update1(sqlList);
                Models.CropPlantingVariety_DB.Update1(sqlList); 
                Crop_DB.Update2(sqlList);
                CropVariety_DB.Update1(sqlList);
                CropVariety_DB.Update2(sqlList);
                CropReport_DB.Update1(sqlList);
                CropReportField_DB.Update1(sqlList);
                FarmFieldSetting_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Creates VRCalc_DB's table before VRCalcBatch_DB's in the same list.
        /// </summary>
        public bool Update42_AddVRCalcAndVRCalcBatchTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VRCalc_DB.CreateTable(sqlList);
                Models.VRCalcBatch_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the VariableRatePrescriptionExport_DB table alone.
        /// </summary>
        public bool Update43_AddVariableRatePresriptionExportTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VariableRatePrescriptionExport_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Combines FieldVRDefault_DB.Update1, touching the table from Update06, with
        /// MachineControllerType_DB.Update1 in one batch.
        /// </summary>
        public bool Update44_AddColumnsToFieldVRDefaultsAndMachineControllerTypes()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldVRDefault_DB.Update1(sqlList);
                Models.MachineControllerType_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies CompanyVRCropType_DB.Update2, after Update39's Update1 for the same model.
        /// </summary>
        public bool Update45_AddColumnToCompanyVRCropTypesTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VariableRate.CompanyVRCropType_DB.Update2(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the Map3D table, its report table and its report-field table together.
        /// </summary>
        public bool Update46_AddMap3dTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Map3D_DB.CreateTable(sqlList);
                Models.Map3DReport_DB.CreateTable(sqlList);
                Models.Map3DReportField_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies Map3D_DB.Update1; Update48 holds Update2 in a separate method, so each can fail
        /// or be skipped independently.
        /// </summary>
        public bool Update47_UpdateMap3dTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Map3D_DB.Update1(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Map3D_DB.Update2 as its own step.
        /// </summary>
        public bool Update48_UpdateMap3dTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Map3D_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Queues Blend_DB.Update1, Fertilizer_DB.Update1 and MachineControllerType_DB.Update2 in
        /// that order as one batch.
        /// </summary>
        public bool Update49_UpdateFertilizerBlendsMachineControllerTypes()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Blend_DB.Update1(sqlList);
                Models.Fertilizer_DB.Update1(sqlList);
                Models.MachineControllerType_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Farm_DB.Update3 alone.
        /// </summary>
        public bool Update50_UpdateFarms()
        {
            bool reinsertResults = false;

    		try
    		{
                List<string> sqlList = new List<string>();

                Models.Farm_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Runs Field_DB.Update3a to Update3d as four separate batches in letter order, clearing
        /// the list between them. Traced: if Update3b's batch raises a SQLiteException, Update3a's
        /// changes stay applied, Update3c and Update3d never run, and the method returns false.
        /// </summary>
        public bool Update51_FixFields()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Field_DB.Update3a(sqlList);

                _userDb.RunChangesToMake(sqlList);

                // Without each Clear, every later batch would resend the statements of all earlier
                // ones.
                sqlList.Clear();
                Models.Field_DB.Update3b(sqlList);

                _userDb.RunChangesToMake(sqlList);

                sqlList.Clear();
                Models.Field_DB.Update3c(sqlList);

                _userDb.RunChangesToMake(sqlList);

                sqlList.Clear();
                Models.Field_DB.Update3d(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Only queues FarmContactRole_DB.DeleteTable; the matching CreateTable lives in
        /// Update52_AddFarmContactRoles, a separate public method, so the caller decides whether
        /// and in which order the two run.
        /// </summary>
        public bool Update52a_DeleteFarmContactRolesTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FarmContactRole_DB.DeleteTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Creates the FarmContactRole_DB table; it does not drop anything first, so it relies on
        /// whatever state Update52a or earlier steps left.
        /// </summary>
        public bool Update52_AddFarmContactRoles()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FarmContactRole_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }



        /// <summary>
        /// Creates ProductMix_DB's table before ProductMixProduct_DB's in the same batch.
        /// </summary>
        public bool Update53_AddProductMixTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.ProductMix_DB.CreateTable(sqlList);
                Models.ProductMixProduct_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies AirDrillTemplate_DB.Update2, after the Update1 call made in Update21.
        /// </summary>
        public bool Update54_ModifyAirDrillTemplatesTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.AirDrillTemplate_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Creates the Inoculant_DB table; Update58 later applies its Update1.
        /// </summary>
        public bool Update55_CreateInoculants()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Inoculant_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// FertilizerApplicatorType_DB.CreateTable is also queued in Update20; whatever a repeat of
        /// it produces here is swallowed if it is a SQLiteException.
        /// </summary>
        public bool Update56_CreateFertilizerApplicatorTypes()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilizerApplicatorType_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Crop_DB.Update3 alone.
        /// </summary>
        public bool Update57_AddVRShortNameToCrops()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Crop_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Inoculant_DB.Update1 to the table created in Update55.
        /// </summary>
        public bool Update58_AddStandardRatesToInoculants()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();
                Models.Inoculant_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates six messaging tables from the Models.Messaging namespace in one batch:
        /// conversations, posts, tags, users, shares and settings.
        /// </summary>
        public bool Update59_AddMessagingTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.Conversation_DB.CreateTable(sqlList);
                Models.Messaging.ConversationPost_DB.CreateTable(sqlList);
                Models.Messaging.ConversationTag_DB.CreateTable(sqlList);
                Models.Messaging.ConversationUser_DB.CreateTable(sqlList);
                Models.Messaging.ConversationShare_DB.CreateTable(sqlList);
                Models.Messaging.MessagingSettings_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies AirCartTankConfigurations_DB.Update2, following Update22's Update1.
        /// </summary>
        public bool Update60_AddColumnsToAirCartTankConfigurations()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();


                Models.AirCartTankConfigurations_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Crop_DB.Update4 alone.
        /// </summary>
        public bool Update61_AddVRStuffToCrops()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Crop_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Creates the CompanyCropSetting_DB table as a single-model batch.
        /// </summary>
        public bool Update62_AddCompanyCropSettingsTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyCropSetting_DB.CreateTable(sqlList);


                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies SoilTest_DB.Update2, after Update25's Update1.
        /// </summary>
        public bool Update63_AddIndexingToSoilTests()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                SoilTest_DB.Update2(sqlList);


                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldWorkOrder_DB.Update1; the table's later changes arrive in Upate72 and
        /// Update109.
        /// </summary>
        public bool Update64_AddColumnsToFieldWorkOrders()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldWorkOrder_DB.Update1(sqlList);


                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldWorkOrderSoilTest_DB table; its Update1 and Update2 come much later in
        /// Update183 and Update186.
        /// </summary>
        public bool Update65_AddFieldWorkOrderSoilTestsTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldWorkOrderSoilTest_DB.CreateTable(sqlList);


                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Models.Login.UserData_DB.Update1 with no follow-up call.
        /// </summary>
        public bool Update66_ChangesToUserData()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Login.UserData_DB.Update1(sqlList);


                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates two company tables in one batch, farm responsibilities before soil sample
        /// packages.
        /// </summary>
        public bool Update67_AddCompanyFarmResponsibilitiesAndCompanySoilSamplePackagesTables()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmResponsibility_DB.CreateTable(sqlList);

                Models.CompanySoilSamplePackage_DB.CreateTable(sqlList);


                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Adds a ClientDeviceUser parameter: after the CREATE runs, ReDownloadData is called with
        /// that user. Both calls sit in one try, so a SQLiteException from the CREATE skips the
        /// re-download and returns false, and a SQLiteException thrown inside ReDownloadData is
        /// swallowed the same way.
        /// </summary>
        public bool Update68_AddCompanyFarmSoilSamplingNotesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();


                Models.CompanyFarmSoilSamplingNote_DB.CreateTable(sqlList);


                _userDb.RunChangesToMake(sqlList);

                // Must stay after RunChangesToMake, which is the order that puts the table in
                // place before the model's ReDownloadData runs.
                Models.CompanyFarmSoilSamplingNote_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyGrowerGroup_DB table and then calls its ReDownloadData with the user,
        /// reached only if the CREATE batch did not throw.
        /// </summary>
        public bool Update67_AddCompanyGrowerGroupsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyGrowerGroup_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyGrowerGroup_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Same create-then-ReDownloadData sequence for CompanyGrowerGroupGrower_DB.
        /// </summary>
        public bool Update68_AddCompanyGrowerGroupGrowersTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();
                Models.CompanyGrowerGroupGrower_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyGrowerGroupGrower_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Same create-then-ReDownloadData sequence for CompanyFarmRxandReportsNote_DB.
        /// </summary>
        public bool Update69_AddCompanyFarmRxandReportsNotesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmRxandReportsNote_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmRxandReportsNote_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Same create-then-ReDownloadData sequence for CompanyFarmRxOperation_DB; its field-detail
        /// table is added later in Update107.
        /// </summary>
        public bool Update70_AddCompanyFarmRxOperations(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmRxOperation_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmRxOperation_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Same create-then-ReDownloadData sequence for CompanyFarmResponsibilityNote_DB.
        /// </summary>
        public bool Update71_AddCompanyFarmResponsibilitiesNotes(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmResponsibilityNote_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmResponsibilityNote_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldWorkOrder_DB.Update2, then calls its ReDownloadData with the user.
        /// </summary>
        public bool Upate72_UpdateFieldWorkOrdersTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldWorkOrder_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldWorkOrder_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldOperation_DB.Update1, then calls its ReDownloadData with the user.
        /// </summary>
        public bool Upate73_UpdateFieldOperationsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldOperation_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldOperation_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Creates the CompanyVRLegend_DB table and calls its ReDownloadData afterwards.
        /// </summary>
        public bool Upate74_AddCompanyVRLegendsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyVRLegend_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyVRLegend_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }
        /// <summary>
        /// Applies ConversationPost_DB.Update1; no ReDownloadData call follows the change.
        /// </summary>
        public bool Upate75_ModifyConversationPostsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.ConversationPost_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Conversation_DB.Update1 with no follow-up call.
        /// </summary>
        public bool Update76_ModifyConversationsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.Conversation_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies ConversationUser_DB.Update1; its Update2 arrives in Update144.
        /// </summary>
        public bool Update77_ModifyConversationUsersTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.ConversationUser_DB.Update1(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Queues ConversationTag_DB.Update1 and ConversationShare_DB.Update1 in one batch.
        /// </summary>
        public bool Update78_ModifyConversationTagsAndSharesTables(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.ConversationTag_DB.Update1(sqlList);

                Models.Messaging.ConversationShare_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Only Conversation_DB.Update2 is queued here; the step touches no other model.
        /// </summary>
        public bool Update79_CreateConversationsUnSentTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.Conversation_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies ConversationPost_DB.Update2, after Upate75's Update1.
        /// </summary>
        public bool Update80_AddColumnsToConversationPosts(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.ConversationPost_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies Conversation_DB.Update3, after Update79's Update2.
        /// </summary>
        public bool Update81_AddColumnsToConversations(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.Conversation_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList); 
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies FertilityPlanBlend_DB.Update1; Update83 holds Update2 as a separate step.
        /// </summary>
        public bool Update82_AddColumnsToFertilityPlanBlends(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilityPlanBlend_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }


        /// <summary>
        /// Applies FertilityPlanBlend_DB.Update2 on its own.
        /// </summary>
        public bool Update83_AddColumnsToFertilityPlanBlends(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilityPlanBlend_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies FertilityPlanCropPlantingBlend_DB.Update1; the same model's Update2 comes in
        /// Update180.
        /// </summary>
        public bool Update84_AddColumnsToFertilityPlanBlendCropPlantings(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilityPlanCropPlantingBlend_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Applies Fertilizer_DB.Update2, following Update49's Update1.
        /// </summary>
        public bool Update85_AddColumnsToFertilizerTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Fertilizer_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }

            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanySalesRegion_DB table and calls its ReDownloadData with the user.
        /// </summary>
        public bool Update86_AddCompanySalesRegionsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanySalesRegion_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanySalesRegion_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanySalesRegionContact_DB table and calls its ReDownloadData with the
        /// user.
        /// </summary>
        public bool Update87_AddCompanySalesRegionContactsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanySalesRegionContact_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanySalesRegionContact_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyFarmMappingNote_DB table and calls its ReDownloadData with the user.
        /// </summary>
        public bool Update88_AddCompanyFarmMappingNotesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmMappingNote_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmMappingNote_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }



        /// <summary>
        /// Applies Fertilizer_DB.Update3, then calls the two-argument ReDownloadData, passing a
        /// fixed string literal along with the user.
        /// </summary>
        public bool Update89_AddMicroNutrientsToFertilizers(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Fertilizer_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Fertilizer_DB.ReDownloadData(clientDeviceUser, "636583973509722122");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Creates the TaggedPoint_DB table and calls its ReDownloadData afterwards.
        /// </summary>
        public bool Update90_AddTaggedPoints(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                TaggedPoint_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                TaggedPoint_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Makes no schema change; it only calls Fertilizer_DB.ReDownloadDataFromBeginning with the
        /// user, and a SQLiteException from that call is swallowed.
        /// </summary>
        public bool Update91_RedownloadFertilizers(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Fertilizer_DB.ReDownloadDataFromBeginning(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Company_DB.Update2, then calls its ReDownloadData.
        /// </summary>
        public bool Update92_AddToCompanies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Company_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies PlantStandObservation_DB.Update2, then calls its ReDownloadData.
        /// </summary>
        public bool Update93_AddToPlantStandObservations(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.PlantStandObservation_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.PlantStandObservation_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }






        /// <summary>
        /// Applies VariableRatePrescription_DB.Update1, then calls the two-argument ReDownloadData
        /// with a string literal; Update138 later does the same with Update2 and a different
        /// literal.
        /// </summary>
        public bool Update94_AddColumnsToVRPrescriptions(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VariableRatePrescription_DB.Update1(sqlList); 

                _userDb.RunChangesToMake(sqlList);
                Models.VariableRatePrescription_DB.ReDownloadData(clientDeviceUser, "69261116");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Creates three storage-location tables in one batch, then calls ReDownloadData on each
        /// model in the same order with the same literal. A SQLiteException from the first call
        /// skips the other two.
        /// </summary>
        public bool Update95_AddStorageLocationTables(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.StorageLocation_DB.CreateTable(sqlList);
                Models.FarmStorageLocation_DB.CreateTable(sqlList);
                Models.CompanyStorageLocation_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);

                Models.StorageLocation_DB.ReDownloadData(clientDeviceUser, "71226857");
                Models.FarmStorageLocation_DB.ReDownloadData(clientDeviceUser, "71226857");
                Models.CompanyStorageLocation_DB.ReDownloadData(clientDeviceUser, "71226857");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Creates the FieldRegion_DB table and calls its ReDownloadData with the same literal as
        /// Update95.
        /// </summary>
        public bool Update96_AddFieldRegionTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();


                Models.FieldRegion_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);

                Models.FieldRegion_DB.ReDownloadData(clientDeviceUser, "71226857");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Applies SoilTest_DB.Update3, then calls its ReDownloadData with a string literal.
        /// </summary>
        public bool Update97_AddColumnsToSoiltests(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                SoilTest_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                SoilTest_DB.ReDownloadData(clientDeviceUser, "78709090");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Creates the MultipleKMZExportSettings_DB table, found in the Models.Messaging namespace;
        /// no ReDownloadData call follows.
        /// </summary>
        public bool Update98_AddMultipleKMZExportSettings(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.MultipleKMZExportSettings_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }



        /// <summary>
        /// Applies MultipleKMZExportSettings_DB.Update1 to the table from Update98.
        /// </summary>
        public bool Update99_AddColumnToMultipleKMZExportSettings(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.MultipleKMZExportSettings_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies UserData_DB.Update2, then calls its ReDownloadData with the user.
        /// </summary>
        public bool Update100_AddColumnToUserData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Login.UserData_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Login.UserData_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Applies PriceList_DB.Update1, then calls its ReDownloadData.
        /// </summary>
        public bool Update101_AddColumnToPriceLists(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.PriceList_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.PriceList_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Applies ProductPrice_DB.Update1, then calls its ReDownloadData.
        /// </summary>
        public bool Update102_AddColumnToProductPrices(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.ProductPrice_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.ProductPrice_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates two tables, CropRecordsPrice_DB's and PriceListDiscount_DB's, then calls
        /// ReDownloadData on each in the same order; a SQLiteException from the first call skips
        /// the second.
        /// </summary>
        public bool Update103_AddCropRecordsPricesAndPriceListDiscountTables(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                CropRecordsPrice_DB.CreateTable(sqlList);
                Models.PriceListDiscount_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                CropRecordsPrice_DB.ReDownloadData(clientDeviceUser);
                Models.PriceListDiscount_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Farm_DB.Update4, then calls its ReDownloadData.
        /// </summary>
        public bool Update104_AddColumnToFarms(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Farm_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Farm_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyFarmSetting_DB table and calls its ReDownloadData with the user.
        /// </summary>
        public bool Update105_AddCompanyFarmSettingsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmSetting_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmSetting_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Drops and recreates the CompanyFarmSetting_DB table as two separate batches; unlike
        /// Update105, no ReDownloadData call follows, so the recreated table is left as CreateTable
        /// leaves it.
        /// </summary>
        public bool Update106_FixCompanyFarmSettingsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmSetting_DB.DeleteTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                // Cleared so the second run carries only the CreateTable text and not the
                // DeleteTable statements again.
                sqlList.Clear();

                Models.CompanyFarmSetting_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyFarmRxOperationFieldDetail_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update107_AddCompanyFarmRxOperationFieldDetailsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmRxOperationFieldDetail_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmRxOperationFieldDetail_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyFarmSwatMapsNote_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update108_AddCompanyFarmSwatMapsNotesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyFarmSwatMapsNote_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyFarmSwatMapsNote_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldWorkOrder_DB.Update3, then calls the two-argument ReDownloadData with a
        /// string literal.
        /// </summary>
        public bool Update109_AddColumnsToFieldWorkOrder(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();
                Models.FieldWorkOrder_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldWorkOrder_DB.ReDownloadData(clientDeviceUser, "106546643");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Works in two phases, soil tests then tissue tests, each a schema batch followed by
        /// ReDownloadData with the same literal. A SQLiteException in the soil test phase skips the
        /// tissue test phase entirely.
        /// </summary>
        public bool Update110_AddJSONColumnToSoilTestAndTissueTest(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();
                SoilTest_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                SoilTest_DB.ReDownloadData(clientDeviceUser, "108433671");

                // Cleared so the tissue test batch does not resend SoilTest_DB.Update4's
                // statements.
                sqlList.Clear(); 
                TissueTest_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                TissueTest_DB.ReDownloadData(clientDeviceUser, "108433671");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Farm_DB.Update5, then calls its ReDownloadData.
        /// </summary>
        public bool Update111_AddColumnToFarms(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Farm_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Farm_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Creates the CompanyInvoice_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update112_AddCompanyInvoices(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

				Models.CompanyInvoice_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyInvoice_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Applies CompanyInvoice_DB.Update1 to the table from Update112, then calls its
        /// ReDownloadData again.
        /// </summary>
        public bool Update113_UpdateCompanyInvoices(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

				Models.CompanyInvoice_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyInvoice_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the SeasonalCharge_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update114_CreateSeasonalChargesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SeasonalCharge_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);

                Models.SeasonalCharge_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldSoilProperties_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update115_CreateFieldSoilPropertiesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldSoilProperties_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldSoilProperties_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldLandLocation_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update116_CreateFieldLandLocationsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldLandLocation_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldLandLocation_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Note_DB.Update1, then calls the two-argument ReDownloadData with a string
        /// literal.
        /// </summary>
        public bool Update117_UpdateNotes(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Note_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Note_DB.ReDownloadData(clientDeviceUser, "132125706");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldHydrology_DB table and calls its ReDownloadData with the literal
        /// "142150626"; Update119 and Update120 pass the same literal, later hydrology steps pass
        /// "27448651".
        /// </summary>
        public bool Update118_AddFieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "142150626");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update1 to the table created in Update118, then calls
        /// ReDownloadData with the same literal.
        /// </summary>
        public bool Update119_AddColumnsToFieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "142150626");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CropPlantingHydrology_DB table and calls ReDownloadData with the same
        /// literal as Update118.
        /// </summary>
        public bool Update120_AddCropPlantingHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "142150626");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Queues Company_DB.Update3 and Farm_DB.Update6 in one batch, then calls ReDownloadData on
        /// Company_DB and Farm_DB in that order.
        /// </summary>
        public bool Update121_AddSoilTestDepths(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update3(sqlList);
                Models.Farm_DB.Update6(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Company_DB.ReDownloadData(clientDeviceUser);
                Models.Farm_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Company_DB.Update4, then calls its ReDownloadData.
        /// </summary>
        public bool Update122_ModifyCompanyTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Company_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FarmFieldSetting_DB.Update2, after its Update1 in Update41, and calls
        /// ReDownloadData with the literal "27448651".
        /// </summary>
        public bool Update123_FarmFieldSettings(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                FarmFieldSetting_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                FarmFieldSetting_DB.ReDownloadData(clientDeviceUser, "27448651");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }



        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update1, the first change after Update120's
        /// CreateTable, and calls ReDownloadData with "27448651".
        /// </summary>
        public bool Update124_CropPlantingHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update2 and calls ReDownloadData with the same literal
        /// as Update124.
        /// </summary>
        public bool Update125_CropPlantingHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update3 with the same ReDownloadData call.
        /// </summary>
        public bool Update126_CropPlantingHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update3, the next FieldHydrology_DB step in this class after
        /// Update119's Update1, and calls ReDownloadData with "27448651".
        /// </summary>
        public bool Update127_FieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update4 and calls ReDownloadData with the same literal.
        /// </summary>
        public bool Update128_CropPlantingHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies FieldHydrology_DB.Update4, following Update127's Update3.
        /// </summary>
        public bool Update129_FieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies FieldHydrology_DB.Update5 with the same ReDownloadData call.
        /// </summary>
        public bool Update130_FieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update6 with the same ReDownloadData call.
        /// </summary>
        public bool Update131_FieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update6(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update5, following Update128's Update4.
        /// </summary>
        public bool Update132_CropPlantingHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies FieldHydrology_DB.Update7, following Update131's Update6.
        /// </summary>
        public bool Update133_FieldHydrology(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update7(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies UserData_DB.Update3, after Update100's Update2, and calls its ReDownloadData.
        /// </summary>
        public bool Update134_AddColumnToUserData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Login.UserData_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Login.UserData_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update8 and calls ReDownloadData with "27448651".
        /// </summary>
        public bool Update135_AddColumnToFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update8(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update9, following Update135's Update8.
        /// </summary>
        public bool Update136_AddColumnToFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update9(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies FieldHydrology_DB.Update10, following Update136's Update9.
        /// </summary>
        public bool Update137_AddColumnToFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update10(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies VariableRatePrescription_DB.Update2, after Update94's Update1, and calls
        /// ReDownloadData with a different literal from the one Update94 passes.
        /// </summary>
        public bool Update138_AddColumnToVariableRatePrescriptions(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.VariableRatePrescription_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.VariableRatePrescription_DB.ReDownloadData(clientDeviceUser, "185469826");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update11, following Update137's Update10.
        /// </summary>
        public bool Update139_AddColumnToFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update11(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the variable rate summary report table and its report-field table in one batch;
        /// no ReDownloadData call follows.
        /// </summary>
        public bool Update140_AddVariableRateSummaryReport(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                VariableRateSummaryReport_DB.CreateTable(sqlList);
                VariableRateSummaryReportField_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update12, following Update139's Update11.
        /// </summary>
        public bool Update141_AddColumnToFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update12(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update13, following Update141's Update12.
        /// </summary>
        public bool Update142_AddColumnToFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update13(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Blend_DB.Update2, after Update49's Update1, and calls ReDownloadData with the
        /// literal "0".
        /// </summary>
        public bool Update143_AddColumnToBlends(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Blend_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Blend_DB.ReDownloadData(clientDeviceUser, "0");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies ConversationUser_DB.Update2, after Update77's Update1; no ReDownloadData call
        /// follows.
        /// </summary>
        public bool Update144_ConversationUser(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Messaging.ConversationUser_DB.Update2(sqlList); 

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Company_DB.Update5, then calls its ReDownloadData.
        /// </summary>
        public bool Update145_Companies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Company_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Takes no user and makes no follow-up call; it only applies Crop_DB.Update5, after
        /// Update61's Update4.
        /// </summary>
        public bool Update146_AddColumnToCrop()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Crop_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldHydrology_DB.Update14, the last FieldHydrology_DB step in this class,
        /// following Update142's Update13.
        /// </summary>
        public bool Update147_ModifyFieldHydrologies(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldHydrology_DB.Update14(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldOperationMappingData_DB table and calls ReDownloadData with the literal
        /// "0".
        /// </summary>
        public bool Update148_AddFieldOperationMappingData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldOperationMappingData_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldOperationMappingData_DB.ReDownloadData(clientDeviceUser, "0");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Creates the FieldWorkOrderRole_DB table and calls ReDownloadData with "0".
        /// </summary>
        public bool Update149_AddFieldWorkOrderRoles(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldWorkOrderRole_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldWorkOrderRole_DB.ReDownloadData(clientDeviceUser, "0");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Queues Field_DB.Update4, Farm_DB.Update7 and Company_DB.Update6 in one batch, then calls
        /// ReDownloadData on Field_DB, Farm_DB and Company_DB in that order; a SQLiteException from
        /// any of those calls skips the ones after it.
        /// </summary>
        public bool Update150_AddAcresUnits(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

				Models.Field_DB.Update4(sqlList);
				Models.Farm_DB.Update7(sqlList);
				Models.Company_DB.Update6(sqlList);

                _userDb.RunChangesToMake(sqlList);
				Models.Field_DB.ReDownloadData(clientDeviceUser);
				Models.Farm_DB.ReDownloadData(clientDeviceUser);
				Models.Company_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Takes no user; creates the FieldSoilSamplePointsHistory_DB table with no follow-up call.
        /// </summary>
        public bool Update151_AddFieldSoilSamplePointsHistoryTable()
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldSoilSamplePointsHistory_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies UserData_DB.Update4, then calls its ReDownloadData.
        /// </summary>
        public bool Update152_AddColumnToUserData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Login.UserData_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Login.UserData_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyMapSetting_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update153_CompanyMapSetting(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyMapSetting_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyMapSetting_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldOperationSwatMapsData_DB table and calls ReDownloadData with "0";
        /// Update158 later applies this model's Update1.
        /// </summary>
        public bool Update154_AddFieldOperationSwatMapsData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldOperationSwatMapsData_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldOperationSwatMapsData_DB.ReDownloadData(clientDeviceUser, "0");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyDefaultMapBuilder_DB table with no ReDownloadData call.
        /// </summary>
        public bool Update155_AddCompanyDefaultMapBuilder(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyDefaultMapBuilder_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldOperationGroundTruthData_DB table and calls ReDownloadData with "0".
        /// </summary>
        public bool Update156_AddFieldOperationGroundTruthData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldOperationGroundTruthData_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldOperationGroundTruthData_DB.ReDownloadData(clientDeviceUser, "0");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies UserData_DB.Update5, after Update152's Update4, and calls its ReDownloadData.
        /// </summary>
        public bool Update157_AddColumnToUserData(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Login.UserData_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Login.UserData_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldOperationSwatMapsData_DB.Update1, then calls ReDownloadData with "0" as in
        /// Update154.
        /// </summary>
        public bool Update158_UpdateFieldOperationsSwatMapsDataTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldOperationSwatMapsData_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldOperationSwatMapsData_DB.ReDownloadData(clientDeviceUser, "0");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the BlendFertilizer_DB table and calls ReDownloadDataFromBeginning rather than
        /// ReDownloadData.
        /// </summary>
        public bool Update159_CreateBlendFertilizersTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.BlendFertilizer_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.BlendFertilizer_DB.ReDownloadDataFromBeginning(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CropPlantingSummaryImage_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update160_CreateCropPlantingSummaryImageTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingSummaryImage_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingSummaryImage_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CropPlantingZoneYield_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update161_CreateCropPlantingZoneYieldTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingZoneYield_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingZoneYield_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Unlike the standard steps, the catch takes every exception type and discards it, so a
        /// failure in BlendFertilizer_DB.Update1, in RunChangesToMake or in
        /// ReDownloadDataFromBeginning, including a null reference, ends the step with false and
        /// nothing reaches the caller.
        /// </summary>
        public bool Update163_UpdateBlendFertilizersTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.BlendFertilizer_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.BlendFertilizer_DB.ReDownloadDataFromBeginning(clientDeviceUser);

            }
            catch (Exception)
            {
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the UserSettings_Desktop_DB table; this catch also swallows every exception
        /// type, not only SQLite ones.
        /// </summary>
        public bool Update164_AddUserSettingsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                UserSettings_Desktop_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);

            }
            catch (Exception)
            {
            }
            return reinsertResults;
        }

        /// <summary>
        /// After creating the SyncOrder_DB table, calls SyncOrder_DB.InitializeData with
        /// clientDeviceUser.dbinfo instead of a ReDownloadData call; it runs only if the CREATE
        /// batch did not throw.
        /// </summary>
        public bool Update165_CreateSyncOrderTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                SyncOrder_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);

                // Must follow RunChangesToMake so the table exists when InitializeData runs; a
                // null clientDeviceUser fails here with a NullReferenceException, which is
                // rethrown.
                SyncOrder_DB.InitializeData(clientDeviceUser.dbinfo);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update6, following Update132's Update5, and calls
        /// ReDownloadData with "27448651".
        /// </summary>
        public bool Update166_CropPlantingHydrologyV6(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update6(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

		/// <summary>
		/// Applies SoilTestSampleName_DB.Update2, after Update25's Update1; the catch discards
		/// every exception type.
		/// </summary>
		public bool Update167_SoilTestSampleName(ClientDeviceUser clientDeviceUser)
		{
			bool reinsertResults = false;

			try
			{
				List<string> sqlList = new List<string>();

				SoilTestSampleName_DB.Update2(sqlList);

				_userDb.RunChangesToMake(sqlList);
			}
			catch (Exception)
			{

			}
			return reinsertResults;
		}

		/// <summary>
		/// Applies SoilTestSampleName_DB.Update3 and calls ReDownloadData with "27448651"; any
		/// exception from either call is discarded.
		/// </summary>
		public bool Update168_SoilTestSampleName(ClientDeviceUser clientDeviceUser)
		{
			bool reinsertResults = false;

			try
			{
				List<string> sqlList = new List<string>();

				SoilTestSampleName_DB.Update3(sqlList);

				_userDb.RunChangesToMake(sqlList);
				SoilTestSampleName_DB.ReDownloadData(clientDeviceUser, "27448651");
			}
			catch (Exception)
			{

			}
			return reinsertResults;
		}

        /// <summary>
        /// Applies Fertilizer_DB.Update4 and calls ReDownloadData with "0".
        /// </summary>
        public bool Update169_AddDefaultUnitsMetricToFertilizers(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Fertilizer_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Fertilizer_DB.ReDownloadData(clientDeviceUser, "0");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        
        /// <summary>
        /// Applies FertilizerRateUnit_DB.Update1, then calls ReDownloadDataFromBeginning with the
        /// user.
        /// </summary>
        public bool Update170_AddMeasurementSystemToFertilizersRateUnit(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

			try
			{
			    List<string> sqlList = new List<string>();

			    Models.FertilizerRateUnit_DB.Update1(sqlList);

			    _userDb.RunChangesToMake(sqlList);
			    Models.FertilizerRateUnit_DB.ReDownloadDataFromBeginning(clientDeviceUser);

			}
			catch (Exception ex)
			{
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
			}
            return reinsertResults;
        }
        
        /// <summary>
        /// Creates the RowSpacing_DB table, calls SyncOrder_DB.InitializeData again, this time with
        /// clientDeviceUser.UserDB.dbinfo, and only then calls
        /// RowSpacing_DB.ReDownloadDataFromBeginning.
        /// </summary>
        public bool Update171_AddRowsSpacings(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                RowSpacing_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                
                // Placed between the CREATE and the re-download, so InitializeData has run before
                // RowSpacing_DB.ReDownloadDataFromBeginning starts.
                SyncOrder_DB.InitializeData(clientDeviceUser.UserDB.dbinfo);
                RowSpacing_DB.ReDownloadDataFromBeginning(clientDeviceUser);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
 		/// <summary>
 		/// Creates the UserEulaStatusDB table with no follow-up call; the model name has no
 		/// underscore, unlike the other model classes used here.
 		/// </summary>
 		public bool Update172_AddUserEulaStatus(ClientDeviceUser clientDeviceUser)
		{
			bool reinsertResults = false;
			try
			{
				List<string> sqlList = new List<string>();

				UserEulaStatusDB.CreateTable(sqlList);

				_userDb.RunChangesToMake(sqlList);
			}
			catch (Exception ex)
			{
				if (!(ex is System.Data.SQLite.SQLiteException))
				{
					throw;
				}
			}
			return reinsertResults;
		}
		
		/// <summary>
		/// The only step that returns void, so callers get no result value; like the standard steps
		/// it swallows SQLiteException and rethrows other types. Contact_DB.Update is called
		/// without a version suffix.
		/// </summary>
		public void Update173_AddJobTitleToContact()
		{
			try
			{
				List<string> sqlList = new List<string>();

				Contact_DB.Update(sqlList);

				_userDb.RunChangesToMake(sqlList);
			}
			catch (Exception ex)
			{
				if (!(ex is System.Data.SQLite.SQLiteException))
				{
					throw;
				}
			}
			return;
		}		
		
        /// <summary>
        /// Creates the YPPReport_DB table and calls its ReDownloadData; the catch discards every
        /// exception type, so a failed re-download is not reported.
        /// </summary>
        public bool Update174_CreateYPPReportTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.YPPReport_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.YPPReport_DB.ReDownloadData(clientDeviceUser);

            }
            catch (Exception)
            {
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update7, following Update166's Update6.
        /// </summary>
        public bool Update175_CropPlantingHydrologyV7(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update7(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        
        /// <summary>
        /// Applies CropPlantingHydrology_DB.Update8, the last CropPlantingHydrology_DB step in this
        /// class.
        /// </summary>
        public bool Update176_CropPlantingHydrologyV8(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlantingHydrology_DB.Update8(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlantingHydrology_DB.ReDownloadData(clientDeviceUser, "27448651");

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }
        /// <summary>
        /// FarmSummaryImage_DB lives in the YieldPotentialProgram.FarmSummaryImages namespace; its
        /// table is created, then ReDownloadData is called.
        /// </summary>
        public bool Update177_CreateFarmSummaryImageTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                YieldPotentialProgram.FarmSummaryImages.FarmSummaryImage_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                YieldPotentialProgram.FarmSummaryImages.FarmSummaryImage_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies CropPlanting_DB.Update2, after Update41's Update1, and calls its ReDownloadData.
        /// </summary>
        public bool Update178_ModifyCropPlantingsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CropPlanting_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CropPlanting_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Queues VariableRateMapReportPrescription_DB.Update1 before creating the prescription
        /// group table in the same batch, then calls ReDownloadData on both models in that order.
        /// </summary>
        public bool Update179_CreateRxGroupTableAndFields(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                VariableRateMapReportPrescription_DB.Update1(sqlList);
                Models.VariableRateMapReportPrescriptionGroup_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                VariableRateMapReportPrescription_DB.ReDownloadData(clientDeviceUser);
                Models.VariableRateMapReportPrescriptionGroup_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Queues FertilityPlanCropPlanting_DB.Update1 and
        /// FertilityPlanCropPlantingBlend_DB.Update2 together; no ReDownloadData call follows.
        /// </summary>
        public bool Update180_CreateFertilityPlanBlendIndexes(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilityPlanCropPlanting_DB.Update1(sqlList);
                Models.FertilityPlanCropPlantingBlend_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);

            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyDefaultSoilTestFormat_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update181_CreateCompanyDefaultSoilTestFormatTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyDefaultSoilTestFormat_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyDefaultSoilTestFormat_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Creates the SoilSample_DB table and calls its ReDownloadData; Update185 and Update189 to
        /// Update193 apply its later changes.
        /// </summary>
        public bool Update182_CreateSoilSamplesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSample_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.SoilSample_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldWorkOrderSoilTest_DB.Update1, after Update65's CreateTable, and calls
        /// ReDownloadData with a string literal.
        /// </summary>
        public bool Update183_AddColumnsToFieldWorkOrderSoilTests(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldWorkOrderSoilTest_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldWorkOrderSoilTest_DB.ReDownloadData(clientDeviceUser, "695197023");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Company_DB.Update7 and calls its ReDownloadData.
        /// </summary>
        public bool Update184_AddSoilSampleNotificationDaysToCompany(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update7(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Company_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies SoilSample_DB.Update1 and calls its ReDownloadData.
        /// </summary>
        public bool Update185_AddFieldWorkOrderSoilTestIdToSoilSamples(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSample_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.SoilSample_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FieldWorkOrderSoilTest_DB.Update2 and calls ReDownloadData with the same literal
        /// as Update183.
        /// </summary>
        public bool Update186_AddSettingsJsonToFieldWorkOrderSoilTests(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldWorkOrderSoilTest_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldWorkOrderSoilTest_DB.ReDownloadData(clientDeviceUser, "695197023");
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FieldSoilSamplingHistory_DB table, not SoilSample_DB's, and calls its
        /// ReDownloadData.
        /// </summary>
        public bool Update187_CreateSoilSamplesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FieldSoilSamplingHistory_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FieldSoilSamplingHistory_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Queues Company_DB.Update8 and Farm_DB.Update8 in one batch, then calls ReDownloadData on
        /// Company_DB and Farm_DB in that order.
        /// </summary>
        public bool Update188_AddPolygridsFields(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Company_DB.Update8(sqlList);
                Models.Farm_DB.Update8(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Company_DB.ReDownloadData(clientDeviceUser);
                Models.Farm_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies SoilSample_DB.Update2, following Update185's Update1.
        /// </summary>
        public bool Update189_ModifySoilSamplesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSample_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.SoilSample_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies SoilSample_DB.Update3, following Update189's Update2.
        /// </summary>
        public bool Update190_ModifySoilSamplesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSample_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.SoilSample_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }


        /// <summary>
        /// Applies SoilSample_DB.Update4, following Update190's Update3.
        /// </summary>
        public bool Update191_ModifySoilSamplesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSample_DB.Update4(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.SoilSample_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the FarmSoilSamplingDefault_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update192_CreateFarmSoilSamplingDefaultsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FarmSoilSamplingDefault_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FarmSoilSamplingDefault_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies SoilSample_DB.Update5, following Update191's Update4.
        /// </summary>
        public bool Update193_AddSamplesPreppedTicksToSoilSamplesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.SoilSample_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.SoilSample_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the PrescriptionOperationType_DB table and calls its ReDownloadData; Update195
        /// and Update202 apply its later changes.
        /// </summary>
        public bool Update194_AddOperationTypesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                PrescriptionOperationType_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                PrescriptionOperationType_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies PrescriptionOperationType_DB.Update1 and calls ReDownloadData again.
        /// </summary>
        public bool Update195_AddSortOrderToOperationTypesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                PrescriptionOperationType_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                PrescriptionOperationType_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies MachineControllerType_DB.Update3, after Update49's Update2, and calls its
        /// ReDownloadData.
        /// </summary>
        public bool Update196_AddSettingsJsonToMachineControllerTypesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.MachineControllerType_DB.Update3(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.MachineControllerType_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Queues Field_DB.Update5 and Farm_DB.Update9 in one batch, then calls ReDownloadData on
        /// Field_DB and Farm_DB in that order.
        /// </summary>
        public bool Update197_AddShortFarmAndFieldNames(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Field_DB.Update5(sqlList);
                Models.Farm_DB.Update9(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Field_DB.ReDownloadData(clientDeviceUser);
                Models.Farm_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the CompanyPermissions_DB table and calls its ReDownloadData; Update204 applies
        /// its Update1.
        /// </summary>
        public bool Update198_AddCompanyPermissionsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.CompanyPermissions_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyPermissions_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies SoilTest_DB.Update5 with no ReDownloadData call.
        /// </summary>
        public bool Update199_CreateSoilTestIndexes(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                SoilTest_DB.Update5(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Creates the YppIncomeExpenseRates_DB table and calls its ReDownloadData.
        /// </summary>
        public bool Update200_AddYppIncomeExpenseRatesTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                YppIncomeExpenseRates_DB.CreateTable(sqlList);

                _userDb.RunChangesToMake(sqlList);
                YppIncomeExpenseRates_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies Field_DB.Update6, after Update197's Update5, and calls its ReDownloadData.
        /// </summary>
        public bool Update201_AddLatLonToFieldsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.Field_DB.Update6(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.Field_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies PrescriptionOperationType_DB.Update2 with no ReDownloadData call afterwards.
        /// </summary>
        public bool Update202_CleanupDuplicatePrescriptionOperationTypes(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                PrescriptionOperationType_DB.Update2(sqlList);

                _userDb.RunChangesToMake(sqlList);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Applies FertilityPlan_DB.Update1 and calls its ReDownloadData.
        /// </summary>
        public bool Update203_AddPriceListIdToFertilityPlansTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;

            try
            {
                List<string> sqlList = new List<string>();

                Models.FertilityPlan_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.FertilityPlan_DB.ReDownloadData(clientDeviceUser);
            }
            catch (Exception ex)
            {
                if (!(ex is System.Data.SQLite.SQLiteException))
                {
                    throw;
                }
            }
            return reinsertResults;
        }

        /// <summary>
        /// Catches SQLiteException by type instead of testing it inside a general catch; the effect
        /// matches the other steps, since every other exception type, including one raised by
        /// ReDownloadData, still propagates.
        /// </summary>
        public bool Update204_AddTelveVexReportingEnabledToCompanyPermissionsTable(ClientDeviceUser clientDeviceUser)
        {
            bool reinsertResults = false;
            // Declared before the try, but it is only filled and read inside it, so a
            // SQLiteException leaves nothing behind that the method uses afterwards.
            List<string> sqlList = new List<string>();

            try
            {
                Models.CompanyPermissions_DB.Update1(sqlList);

                _userDb.RunChangesToMake(sqlList);
                Models.CompanyPermissions_DB.ReDownloadData(clientDeviceUser);
            }
            catch (System.Data.SQLite.SQLiteException) { }

            return reinsertResults;
        }


    }
}
