/*
 * Represents a person in the contacts table, tied to a user id and a company id, as an object that
 * loads, saves and soft-deletes itself over a fresh SQLite connection per call. Saves and bulk
 * sync share Contact_FastUpdate's InsertSQL and AddParameters, so both write the same nineteen
 * columns. After the row is written on a save or delete, a Contact_Changed call goes to
 * DBInfo.CREventSource when one is set. Contact_DB adds the table's schema SQL to a caller's list
 * instead of running it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One row of the contacts table: a person, linked to a user and a company.
    /// </summary>
    public class Contact : BaseRow, IContact
    {
        override public Guid RowID()
        {
            return ContactID;
        }
        public Guid ContactID { get; set; } = Guid.Empty;
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string HomePhone { get; set; } = "";
        public string BusinessPhone { get; set; } = "";
        public string Cellular { get; set; } = "";
        public string Fax { get; set; } = "";
        public string AddressLine1 { get; set; } = "";
        public string AddressLine2 { get; set; } = "";
        public string City { get; set; } = "";
        public string Province { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string Email { get; set; } = "";
        public string Email2 { get; set; } = "";
        public Guid UserID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string UserJobTitle { get; set; } = "";
        public bool Obsolete { get; set; } = false;

        /// <summary>
        /// Trimming drops the joining space when a part is empty. "" and "Smith" give "Smith",
        /// "Ann" and "" give "Ann", and two empty names give "".
        /// </summary>
        public string FullName
        {
            get { return (FirstName + " " + LastName).Trim(); }
        }

        public Company Company
        {
            // Builds a new Company object on every read, so two reads never return the same
            // instance.
            get { return new Company(DBInfo, CompanyID); }
        }

        public ICompany ICompany
        {
            get { return Company; }
            // Only the id is kept, and a null value clears it to Guid.Empty. The getter then
            // builds a new Company rather than returning the assigned object.
            set { CompanyID = value == null ? Guid.Empty : value.CompanyID; }
        }

        public IFileReference ILogoFileReference()
        {
            // Goes through a new Company to get its LogoFileReferenceID, then builds the
            // FileReference for that id.
            return new FileReference(DBInfo, new Company(DBInfo, CompanyID).LogoFileReferenceID);
        }

        public Contact(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public Contact(DBInfo dbinfo, Guid ContactID)
        {
            init();
            DBInfo = dbinfo;
            Load(ContactID);
        }

        void init()
        {
            TableName = "contacts";
            ObjectName = "contact";
        }

        public int CompareTo(IContact other)
        {
            // Orders by full name, ignoring case under the current culture. A null other yields a
            // null name, which string.Compare places first, so this contact compares greater.
            return string.Compare(FullName, other?.FullName, StringComparison.CurrentCultureIgnoreCase);
        }

        public override string ToString()
        {
            return FullName;
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        public bool Save(Revision rev)
        {
            // Writes the row without calling NewRevision.
            return SaveObject(false);
        }

        /// <summary>
        /// A new contact with an empty ID gets a fresh GUID; the row is inserted or replaced.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                // Captured before the write because ExistsInDatabase becomes true afterwards. It
                // picks the Create or Update verb for the change event.
                bool isNew = !ExistsInDatabase;
                if (ContactID == Guid.Empty)
                {
                    ContactID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(Contact_FastUpdate.InsertSQL, cnn))
                    {
                        // Passes the fields one by one, so this path and
                        // Contact_FastUpdate.FastInsert2 bind identical parameters without
                        // building a Contact_FastUpdate.
                        Contact_FastUpdate.AddParameters(cmd, ContactID, Deleted, Obsolete, FirstName, LastName, HomePhone, BusinessPhone, Cellular, Fax, AddressLine1, AddressLine2, City, Province, PostalCode, Email, Email2, UserID, CompanyID, UserJobTitle);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                // The event call comes after the row is written. If it throws, the exception is
                // logged and SaveObject returns false, although the row is already stored.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Contact_Changed(ContactID, isNew ? CREventTypeVerb.Create : CREventTypeVerb.Update);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        public bool Reload()
        {
            return Load(ContactID);
        }

        public bool Load(Guid ContactIDToLoad)
        {
            bool Result = false;
            try
            {
                // An empty id returns false without opening a connection. With no matching row,
                // the fields stay as they were.
                if (ContactIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM contacts WHERE contactid=@contactid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@contactid", ContactIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    if (tab.Rows.Count > 0)
                                    {
                                        LoadFromDataRow(tab.Rows[0]);
                                        Result = true;
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        public void LoadFromDataRow(DataRow row)
        {
            // Every column is read directly. A missing column throws, a NULL text column becomes
            // an empty string, and a NULL or malformed id throws FormatException. Load catches
            // these, logs them and returns false, keeping the fields read so far.
            ContactID = new Guid(row["contactid"].ToString());
            FirstName = row["firstname"].ToString();
            LastName = row["lastname"].ToString();
            HomePhone = row["homephone"].ToString();
            BusinessPhone = row["businessphone"].ToString();
            Cellular = row["cellular"].ToString();
            Fax = row["fax"].ToString();
            AddressLine1 = row["addressline1"].ToString();
            AddressLine2 = row["addressline2"].ToString();
            City = row["city"].ToString();
            Province = row["province"].ToString();
            PostalCode = row["postalcode"].ToString();
            Email = row["email"].ToString();
            Email2 = row["email2"].ToString();
            UserID = new Guid(row["userid"].ToString());
            CompanyID = new Guid(row["companyid"].ToString());
            // A contacts table without userjobtitle, the column that Contact_DB.Update adds, makes
            // this line throw. Such a database must be updated before contacts can load.
            UserJobTitle = row["userjobtitle"].ToString();
            // The cast needs the stored value to be a 64-bit integer. A NULL deleted or obsolete
            // value throws InvalidCastException.
            Deleted = (Int64)row["deleted"] != 0;
            Obsolete = (Int64)row["obsolete"] != 0;
            ExistsInDatabase = true;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1 so the deletion can sync.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE contacts SET deleted=1 WHERE contactid=@contactid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@contactid", ContactID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Contact_Changed(ContactID, CREventTypeVerb.Destroy);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }
    }

    /// <summary>
    /// A contacts row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class Contact_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// The column order must stay in step with the parameters bound in AddParameters.
        /// Contact.SaveObject uses this text too.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO contacts (contactid,deleted,obsolete,firstname,lastname,homephone,businessphone,cellular,fax,addressline1,addressline2,city,province,postalcode,email,email2,userid,companyid,userjobtitle) VALUES (@contactid,@deleted,@obsolete,@firstname,@lastname,@homephone,@businessphone,@cellular,@fax,@addressline1,@addressline2,@city,@province,@postalcode,@email,@email2,@userid,@companyid,@userjobtitle);";

        public string TableName { get; set; } = "contacts";
        public Guid UniqueRowID { get { return ContactID; } }
        public Guid ContactID = Guid.Empty;
        public bool Deleted;
        public bool Obsolete;
        public string FirstName = "";
        public string LastName = "";
        public string HomePhone = "";
        public string BusinessPhone = "";
        public string Cellular = "";
        public string Fax = "";
        public string AddressLine1 = "";
        public string AddressLine2 = "";
        public string City = "";
        public string Province = "";
        public string PostalCode = "";
        public string Email = "";
        public string Email2 = "";
        public Guid UserID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public string UserJobTitle = "";

        /// <summary>
        /// Takes the values separately so Contact.SaveObject can bind its own properties. The
        /// parameter list is cleared first because a reused command keeps the last row's
        /// parameters, and null strings become empty text.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, Guid contactID, bool deleted, bool obsolete, string firstName, string lastName, string homePhone, string businessPhone, string cellular, string fax, string addressLine1, string addressLine2, string city, string province, string postalCode, string email, string email2, Guid userID, Guid companyID, string userJobTitle)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@contactid", contactID);
            cmd.Parameters.AddWithValue("@deleted", deleted ? 1L : 0L);
            cmd.Parameters.AddWithValue("@obsolete", obsolete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@firstname", firstName ?? "");
            cmd.Parameters.AddWithValue("@lastname", lastName ?? "");
            cmd.Parameters.AddWithValue("@homephone", homePhone ?? "");
            cmd.Parameters.AddWithValue("@businessphone", businessPhone ?? "");
            cmd.Parameters.AddWithValue("@cellular", cellular ?? "");
            cmd.Parameters.AddWithValue("@fax", fax ?? "");
            cmd.Parameters.AddWithValue("@addressline1", addressLine1 ?? "");
            cmd.Parameters.AddWithValue("@addressline2", addressLine2 ?? "");
            cmd.Parameters.AddWithValue("@city", city ?? "");
            cmd.Parameters.AddWithValue("@province", province ?? "");
            cmd.Parameters.AddWithValue("@postalcode", postalCode ?? "");
            cmd.Parameters.AddWithValue("@email", email ?? "");
            cmd.Parameters.AddWithValue("@email2", email2 ?? "");
            cmd.Parameters.AddWithValue("@userid", userID);
            cmd.Parameters.AddWithValue("@companyid", companyID);
            cmd.Parameters.AddWithValue("@userjobtitle", userJobTitle ?? "");
        }

        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this InsertSQL from an earlier call with
        /// false. Otherwise a null command or another table's command runs.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            AddParameters(wrapper.Cmd1, ContactID, Deleted, Obsolete, FirstName, LastName, HomePhone, BusinessPhone, Cellular, Fax, AddressLine1, AddressLine2, City, Province, PostalCode, Email, Email2, UserID, CompanyID, UserJobTitle);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only table names, so any two contacts rows compare as 0.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class Contact_EventArgs : CR_EventArgs
    {
        public Guid ContactID = Guid.Empty;
    }
}

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// Schema steps for the contacts table, each added as SQL text to a list for the caller to run.
    /// </summary>
    public static class Contact_DB
    {
        /// <summary>
        /// Appends the statement to ChangesToMake instead of running it, so the caller decides when
        /// the list is executed.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            // COLLATE NOCASE makes SQLite compare and sort names and email addresses without
            // regard to ASCII case. contactid is the primary key that INSERT OR REPLACE matches
            // on.
            ChangesToMake.Add("CREATE TABLE contacts(contactid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,firstname TEXT COLLATE NOCASE,lastname TEXT COLLATE NOCASE,homephone TEXT,businessphone TEXT,cellular TEXT,fax TEXT,addressline1 TEXT,addressline2 TEXT,city TEXT,province TEXT,postalcode TEXT,email TEXT COLLATE NOCASE,email2 TEXT COLLATE NOCASE,userid GUID NOT NULL,companyid GUID NOT NULL,userjobtitle TEXT,CONSTRAINT contacts_pkey PRIMARY KEY (contactid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// The job title column, for databases made before it was in the table.
        /// </summary>
        public static void Update(List<string> ChangesToMake)
        {
            // SQLite rejects ADD COLUMN for a column that already exists, so this statement must
            // be added only for tables lacking userjobtitle.
            ChangesToMake.Add("ALTER TABLE contacts ADD COLUMN userjobtitle TEXT");
        }
    }
}
