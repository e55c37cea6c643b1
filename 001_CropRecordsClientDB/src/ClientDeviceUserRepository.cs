/*
 * Builds client device users and lists their contacts and farms from the two SQLite databases held
 * by the shared CRDataContext. Users are tied to the login database and contacts are read from the
 * user database. GetByID and CreateNew wrap a ClientDeviceUser around the login database and the
 * injected login settings. Contacts turns each non-deleted contact row into a Contact. Farms hands
 * concrete users to ClientDeviceUserManager.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB_Standard.Login;
using CropRecordsClientDB_Standard.Models;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsClientDB;

[SRRepo]
public class ClientDeviceUserRepository : IClientDeviceUserRepository
{
    CRDataContext dt_CRDataContext = null;
    IClientDeviceUserLoginSettings dt_ClientDeviceUserLoginSettings = null;

    public ClientDeviceUserRepository(CRDataContext dataContext, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings) {
        dt_CRDataContext = dataContext;
        dt_ClientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
    }

    public IClientDeviceUser GetByID(Guid id)
    {
        return new ClientDeviceUser(this.dt_CRDataContext.LoginDBInfo,id, this.dt_ClientDeviceUserLoginSettings);
    }

    public IClientDeviceUser CreateNew()
    {
        return new ClientDeviceUser(this.dt_CRDataContext.LoginDBInfo, this.dt_ClientDeviceUserLoginSettings);
    }


    /// <summary>
    /// Rows come from whichever user database the data context points at when the call runs. A
    /// query that returns no rows gives an empty list, never null.
    /// </summary>
    public List<IContact> Contacts(IClientDeviceUser clientDeviceUser)
    {

        List<IContact> lstTMP = new List<IContact>();

        string sqlStmt = "SELECT * FROM contacts where deleted=0";
        DBInfo dbInfo = this.dt_CRDataContext.UserDBInfo;


        using (var conn = new System.Data.SQLite.SQLiteConnection(dbInfo.ConnectionString))
        {
            conn.Open();

            using (var comm = new System.Data.SQLite.SQLiteCommand(sqlStmt, conn))
            {
                // The adapter fills a DataTable that lives only for this call, so the Contact
                // objects built below keep only what LoadFromDataRow copies out of each row.
                using (var da = new SRSQLiteDataAdapter(comm, null))
                {
                    DataTable dataTable = new DataTable();
                    da.Fill(dataTable);


                    if(dataTable != null && dataTable.Rows.Count > 0)
                    {
                        foreach (DataRow row in dataTable.Rows)
                        {
                            Guid id = (Guid)row["contactid"];

                            // Each Contact is bound to the same user database and fills its fields
                            // from its own row.
                            Contact contact_Tmp = new Contact(dbInfo);
                            contact_Tmp.LoadFromDataRow(row);

                            lstTMP.Add(contact_Tmp);
                        }

                    }

                    da.Dispose();
                }


                comm.Dispose();



            }

            conn.Close();
            conn.Dispose();
        }


        return lstTMP;
    }

    /// <summary>
    /// Only the concrete ClientDeviceUser type can be passed to ClientDeviceUserManager. Any other
    /// implementation, or a null argument, fails the pattern match and gets an empty list. Nothing
    /// inside is awaited, so the returned task is already complete.
    /// </summary>
    public async Task<List<IFarm>> Farms(IClientDeviceUser clientDeviceUser, bool onlySubscribedOrNewFarms, bool includeObsolete, bool excludeArchivedForCompany)
    {

        if (clientDeviceUser is ClientDeviceUser clientDeviceUserCast)
        {
            var farms = ClientDeviceUserManager.Farms(clientDeviceUserCast, onlySubscribedOrNewFarms, includeObsolete, excludeArchivedForCompany);

            return farms.Cast<IFarm>().ToList();
        }
        else
        {
            return new List<IFarm>();
        }

    }


}
