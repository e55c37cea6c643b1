/*
 * Loads the non-deleted rate rows of an additive as AdditiveRate objects. The query, the
 * connection and each new AdditiveRate all use the additive's DBInfo. Rows are read through
 * SRSQLiteDataAdapter with the additive's TimingLogger. Each ID that comes back becomes its own
 * AdditiveRate.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB.Models.Additives
{
  public static class AdditiveRate_Manager
  {
    public static List<AdditiveRate> AdditiveRates(this Additive additive)
    {
      var additiverates = new List<AdditiveRate>();

      // An empty AdditiveID skips the database entirely and returns an empty list.
      if (additive.AdditiveID != System.Guid.Empty)
      {
        string query = "SELECT additiverateid FROM additiverates WHERE additiveid=@additiveid and deleted=0";
        using (var conn = new SQLiteConnection(additive.DBInfo.ConnectionString))
        {
          conn.Open();
          using (var comm = new SQLiteCommand(query, conn))
          {
            comm.Parameters.AddWithValue("@additiveid", additive.AdditiveID);
            using (var dtable = new DataTable())
            {
              using (var adap = new SRSQLiteDataAdapter(comm,additive.TimingLogger))
              {
                adap.Fill(dtable);

                if ((dtable != null) && (dtable.Rows.Count > 0))
                {
                  foreach (DataRow drow in dtable.Rows)
                  {
                    // Each ID is read as text and parsed to a Guid, so a value that is not in Guid
                    // form throws a FormatException.
                    var rowid = new System.Guid(drow["additiverateid"].ToString());
                    AdditiveRate item = new AdditiveRate(additive.DBInfo, rowid);

                    additiverates.Add(item);
                  }
                }
              }
            }
          }
          conn.Close();
        }
      }

      return additiverates;
    }

  }
}
