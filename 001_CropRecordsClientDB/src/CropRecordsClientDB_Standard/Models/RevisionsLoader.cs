using CropRecordsClientDB;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using  CropRecordsClientDB_Standard.Database.SQLiteWrapper;
namespace CropRecordsClientDB_Standard.Models
{
    //Revisions are hooked into sync orders, with the lowest priority number
    //to be pushed sync'd, first.
    //This loader pulls out revisions queued to sync, in order.
    //A LEFT JOIN (instead of a filtered right join) is used because if the table isnt in the syncorder table its simply left at the default
    //priority and synced in roughly the order it was queued.

    public class RevisionsLoader 
    {
       
        /// <summary>
        /// Takes the global database lock. A table with no syncorders row gets priority 50000, and
        /// ties are ordered by datechangeddint. maxItems caps the number of rows returned.
        /// </summary>
        public static List<Revision> LoadRevisionsThatNeedSentToServerInOrderOfPriority(ClientDeviceUser clientDeviceUser, DBInfo dbinfo, int maxItems, bool includeRowsWithSyncErrors)
        {
            var retval = new List<Revision>();
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    con.Open();

                    // When this is false, rows that failed to sync are skipped, so one failing row
                    // doesn't block the rest of the queue.
                    var theExtraWhereClause = includeRowsWithSyncErrors ? "" : "and syncerror=0";
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("SELECT revisions.*, COALESCE(syncorders.priority,50000) FROM revisions " +
                        $"left join syncorders on revisions.tablename=syncorders.tablename " +
                        $"where clientdeviceid=@clientdeviceid and syncrequired=1 {theExtraWhereClause} " +
                        $"ORDER BY COALESCE(syncorders.priority,50000), datechangeddint LIMIT @maxitems ", con))
                    {
                        command.Parameters.AddWithValue("@clientdeviceid", clientDeviceUser.ClientDeviceID);
                        command.Parameters.AddWithValue("@maxitems", maxItems);

                        using (var adapter = new SRSQLiteDataAdapter(command))
                        {
                            DataTable dt = new DataTable();
                            adapter.Fill(dt);
                            foreach (System.Data.DataRow dr in dt.Rows)
                            {
                                var revision = new Revision(clientDeviceUser.dbinfo);
                                revision.LoadFromDataRow(dr);
                                retval.Add(revision);
                            }
                        }
                    }

                    


                    con.Close();
                }
            }
            return retval;
        }

       

    }


}
