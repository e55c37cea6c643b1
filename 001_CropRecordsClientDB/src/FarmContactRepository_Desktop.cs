/*
 * Moves farm-contact data between the server and the local SQLite database. The Server* methods
 * await static request helpers over the injected server connection. They turn the replies into
 * ContactDto lists, a single FarmContact, or FarmContact objects grouped by farm.
 * ServerCreateFarmContact also feeds the returned change records through the injected sync object
 * before building the new link by its ID. The two Get* methods open a fresh SQLite connection from
 * DBInfo on each call, read the farmcontacts table while skipping soft-deleted rows, and build
 * Contact or FarmContact objects from the IDs found.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading.Tasks;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds no state beyond the two dependencies set in the constructor, so a single instance can
    /// serve every caller.
    /// </summary>
    [SRDISingleton]
    public class FarmContactRepository_Desktop
    {
        private MELLAREXServerConnection _serverConnection;
        private ClientDeviceUser_Sync _clientDeviceUserSync;

        public FarmContactRepository_Desktop(CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection, ClientDeviceUser_Sync clientDeviceUserSync)
        {
            this._serverConnection = serverConnection;
            this._clientDeviceUserSync = clientDeviceUserSync;
        }

        /// <summary>
        /// Asks the server for the contacts holding the "Consultant 1" role on the farm. A null
        /// reply or an empty contact list gives back a new empty list, never null. The dbInfo
        /// argument is not consulted.
        /// </summary>
        public async Task<List<ContactDto>> ServerGetFarmConsultant1Contacts(DBInfo dbInfo, Guid farmId)
        {
            List<ContactDto> contacts = new List<ContactDto>();
            GetFarmContactRolesResultDTO n = await GetFarmContactRolesRequest.GetContactsForFarmRole(_serverConnection, farmId, "Consultant 1");
            if (n == null || n.Contacts.Count == 0)
            {
                return contacts;
            }

            contacts = n.Contacts; 
            return contacts;
        }

        /// <summary>
        /// Asks the server to link a contact to a farm. The result stays a blank FarmContact built
        /// only from dbInfo unless every check passes: the reply has no errors, reports success,
        /// carries at least one change, those changes are processed successfully, and it holds a
        /// non-empty FarmContactID. Only then is the FarmContact rebuilt from that ID.
        /// </summary>
        public async Task<FarmContact> ServerCreateFarmContact(DBInfo dbInfo, Guid farmId, Guid contactId)
        {
            AddFarmContactResultDTO n = null;
            FarmContact fc = new FarmContact(dbInfo);
            n = await AddFarmContactRequest.AddFarmContact(_serverConnection, farmId, contactId);
            if (n.Errors)
                return fc;
            if (!n.Success)
                return fc;
            if (n.Changes.Count > 0)
            {
                ConcurrentQueue<string> ConflictResolutionMessages = new ConcurrentQueue<string>();
                // The server's change records are applied to the local store here, before the
                // FarmContact is built from the returned ID below.
                bool ProcessedSuccess = _clientDeviceUserSync.ProcessChanges(ConflictResolutionMessages, n.Changes);
                if (n.Success && ProcessedSuccess)
                {
                    if (n.Errors)
                        return fc;
                    if (!n.Success)
                        return fc;
                    // A successful reply with an empty ID still falls back to the blank object
                    // rather than building one with Guid.Empty.
                    if (n.FarmContactID == Guid.Empty)
                        return fc;
                    fc = new FarmContact(dbInfo, n.FarmContactID);
                }
            }

            return fc;
        }

        /// <summary>
        /// Resolves a farm-contact link ID to its Contact by reading contactid from the matching
        /// non-deleted farmcontacts row. The method returns null when no row matches. It also
        /// returns null when more than one row matches, because ContactID then stays Guid.Empty.
        /// </summary>
        public Contact GetContactForFarmContactId(DBInfo dbInfo, Guid farmContactID)
        {
            Guid ContactID = Guid.Empty;
            Contact c = null;
            string sqlCmd = "SELECT contactid FROM farmcontacts WHERE (deleted = 0) and farmcontactid=@farmcontactid";
            using (SQLiteConnection cn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                {
                    cmd.Parameters.AddWithValue("@farmcontactid", farmContactID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                        {
                            da.Fill(dt);

                            if (dt != null)
                            {
                                DataRowCollection drc = dt.Rows;
                                if (drc != null)
                                {
                                    if (drc.Count == 1)
                                    {
                                        // The column value is cast directly to Guid, so the stored
                                        // value must come back from the provider as a Guid.
                                        ContactID = (Guid)dt.Rows[0]["contactid"];
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }
            if (ContactID == Guid.Empty)
                return null;
            c = new Contact(dbInfo, ContactID);
            return c;
        }

        /// <summary>
        /// Returns every non-deleted, non-obsolete link between the given contact and farm. A row
        /// is kept only if its FarmContact reports ExistsInDatabase and has a non-empty ID. When
        /// nothing matches, the result is an empty list rather than null.
        /// </summary>
        public List<FarmContact> GetFarmContactForContactId(DBInfo dbInfo, Guid contactID, Guid farmId)
        {
            Guid FarmContactID = Guid.Empty;
            List<FarmContact> fc = new List<FarmContact>();
            string sqlCmd = "SELECT farmcontactid FROM farmcontacts WHERE (deleted = 0) and (obsolete = 0) and contactid=@contactid and farmid=@farmid";
            using (SQLiteConnection cn = new SQLiteConnection(dbInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sqlCmd, cn))
                {
                    cmd.Parameters.AddWithValue("@contactid", contactID);
                    cmd.Parameters.AddWithValue("@farmid", farmId);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                        {
                            da.Fill(dt);
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    FarmContactID = (Guid)dr["farmcontactid"];
                                    // Each FarmContact is built while this method's own connection
                                    // is still open.
                                    FarmContact farmContact = new FarmContact(dbInfo, FarmContactID);
                                    if (farmContact.ExistsInDatabase == true)
                                    {
                                        if (farmContact.FarmContactID != Guid.Empty)
                                        {
                                            fc.Add(farmContact);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                cn.Close();
            }

            return fc;
        }

        /// <summary>
        /// Fetches the farm contacts for all the listed farms in a single request, turns each DTO
        /// into a FarmContact through FromDto, and groups them by farm ID. An unsuccessful reply,
        /// or one with no farms, gives back an empty dictionary.
        /// </summary>
        public async Task<Dictionary<Guid, List<FarmContact>>> ServerGetAllFarmContactsForFarms(DBInfo dbInfo, List<Guid> farmIDs)
        {
            GetFarmContactsResultDTO n = await GetFarmContactsRequest.GetFarmContactsForFarms(_serverConnection, farmIDs);
            Dictionary<Guid, List<FarmContact>> fc = new Dictionary<Guid, List<FarmContact>>();
            if (n.Success == false || n.FarmIdsAndFarmContactDtos.Count == 0)
            {
                return fc;
            }
            else
            {
                foreach (var farmIDAndFarmContacts in n.FarmIdsAndFarmContactDtos)
                {
                    List<FarmContact> contacts = new List<FarmContact>();
                    foreach (var contact in farmIDAndFarmContacts.Value)
                    {
                        FarmContact farmContact = new FarmContact(dbInfo);
                        farmContact.FromDto(contact, true);
                        contacts.Add(farmContact);
                    }
                    // TryAdd keeps the first list if the reply repeats a farm ID, instead of
                    // throwing as Add would.
                    fc.TryAdd(farmIDAndFarmContacts.Key, contacts);
                }
                return fc;
            }
        }
    }
}
