/*
 * Adds CropInsectSeverities to CropInsect. It returns the insect's non-deleted severities as
 * CropInsectSeverity objects, ordered by sortorder, which is the order the up and down moves
 * depend on.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
  public static class CropInsect_Manager
  {
    public static List<CropInsectSeverity> CropInsectSeverities(this CropInsect cropInsect)
    {
      List<CropInsectSeverity> cropInsectSeverityList = new List<CropInsectSeverity>();
      List<Guid> guidList = new List<Guid>();
      // An unsaved insect, one with an empty ID, gets an empty list and no query is run.
      if (cropInsect.CropInsectID != Guid.Empty)
      {
        using (SQLiteConnection connection = new SQLiteConnection(cropInsect.DBInfo.ConnectionString))
        {
          connection.Open();
          // Soft-deleted severities are left out by the deleted=0 filter.
          using (SQLiteCommand selectCommand = new SQLiteCommand("SELECT * FROM cropinsectseverities WHERE cropinsectid=@cropinsectid and (deleted=0) ORDER BY sortorder", connection))
          {
            selectCommand.Parameters.AddWithValue("@cropinsectid", cropInsect.CropInsectID);
            using (DataTable dataTable = new DataTable())
            {
              using (SRSQLiteDataAdapter selectCommandWrapper = new SRSQLiteDataAdapter(selectCommand, cropInsect.TimingLogger))
              {
                selectCommandWrapper.Fill(dataTable);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                  foreach (DataRow row in dataTable.Rows)
                  {
                    // The direct cast relies on the GUID column type, so the value comes back as a
                    // Guid and not as text.
                    Guid guid = (Guid) row["cropinsectseverityid"];
                    guidList.Add(guid);
                  }
                }
              }
            }
          }
          connection.Close();
        }
      }
      // The objects are built only after the connection is closed; each one is constructed from
      // its ID and the insect's DBInfo, in query order.
      foreach (Guid cropinsectseverityid in guidList)
        cropInsectSeverityList.Add(new CropInsectSeverity(cropInsect.DBInfo, cropinsectseverityid));
      return cropInsectSeverityList;
    }
  }
}
