using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

#if NET9_0_WINDOWS10_0_17763_0
using DalbeZo.Views.Login;
#endif

#if __ANDROID__
#else
#endif

namespace CropRecordsClientDB
{
    public static class LoginDBManager
    {

        public static List<ClientDeviceUser> ClientDeviceUsers(this LoginDB loginDB, IClientDeviceUserLoginSettings loginSettings)
        {
            List<ClientDeviceUser> clientDeviceUsers = new List<ClientDeviceUser>();

            List<Guid> clientDeviceUserIds = new List<Guid>();

            string selectstr = "SELECT * from clientdeviceusers";

            using (SQLiteConnection conn = new SQLiteConnection(loginDB.dbinfo.ConnectionString))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(selectstr, conn))
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        if (dt != null)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                Guid clientDeviceUserId = (Guid)row["clientdeviceuserid"];
                                clientDeviceUserIds.Add(clientDeviceUserId);
                            }
                        }
                    }
                }

                conn.Close();
            }//end of conn using

            foreach (Guid clientDeviceUserId in clientDeviceUserIds)
            {
                ClientDeviceUser clientDeviceUser = new ClientDeviceUser(loginDB.dbinfo, clientDeviceUserId, loginSettings);
                clientDeviceUsers.Add(clientDeviceUser);
            }

            return clientDeviceUsers;
        }

    }
}
