/*
 * Looks up tissue test sample names and matches a tissue test's sample ID to one of them.
 * FindTissueTestSampleNames runs a substring search joined to fields and field areas and adds farm
 * names for each row. GetTissueTestSampleNames returns every named sample that is not deleted or
 * obsolete, ordered by field. AssignField takes a list like the one GetTissueTestSampleNames
 * returns, collects matches by exact or space-insensitive comparison and stores the chosen sample
 * name ID on the tissue test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
  public static class TissueTest_Manager
  {
    public static List<TissueTestSampleNameSearchResult> FindTissueTestSampleNames(DBInfo dbinfo, string TissueTestSampleNameSearchString)
    {
      List<TissueTestSampleNameSearchResult> s_ReturnResults = new List<TissueTestSampleNameSearchResult>();

      // Both joins are inner joins, so a sample is returned only when its field and its field area
      // row exist. Deleted or obsolete samples and deleted fields are filtered out.
      string commandString = "Select tissuetestsamplenames.*, fields.fieldname,fields.deleted, tissuetestfieldareas.fieldarea FROM (tissuetestsamplenames INNER JOIN fields ON tissuetestsamplenames.fieldid = fields.fieldid) INNER JOIN tissuetestfieldareas ON tissuetestsamplenames.tissuetestfieldareaid = tissuetestfieldareas.tissuetestfieldareaid WHERE samplename LIKE @searchstring and tissuetestsamplenames.deleted=0 and tissuetestsamplenames.obsolete=0 and fields.deleted=0 order by samplename";
      using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
      {
        conn.Open();
        using (SQLiteCommand cmd = new SQLiteCommand(commandString, conn))
        {
          // Wrapping the text in % makes a substring match. Searching A1 becomes %A1% and finds
          // North A1 West. A null or empty string gives %%, which returns every sample with a
          // non-null name that passes the other filters.
          string sSearchString = "%" + TissueTestSampleNameSearchString + "%";
          cmd.Parameters.AddWithValue("@searchstring", sSearchString);
          using (DataTable dt = new DataTable())
          {
            using (var adapter = new SQLiteDataAdapter(cmd))
            {
              adapter.Fill(dt);
              if (dt != null)
              {
                if (dt.Rows.Count > 0)
                {
                  foreach (DataRow iRow in dt.Rows)
                  {
                    var item = new TissueTestSampleNameSearchResult();

                    item.FieldID = (Guid)iRow["fieldid"];
                    // Each row loads its Field separately, which is one more query per result.
                    // FarmName stays unset when the field no longer exists.
                    var field = new Field(dbinfo, item.FieldID);
                    if (field.ExistsInDatabase)
                    {
                      item.FarmName = FieldManager.GetFarmNames(field);
                    }

                    item.FieldName = iRow["fieldname"].ToString();
                    item.TissueTestFieldArea = iRow["fieldarea"].ToString();
                    item.TissueTestSampleName = iRow["samplename"].ToString();
                    item.TissueTestSampleNameID = (Guid)iRow["tissuetestsamplenameid"];

                    s_ReturnResults.Add(item);
                  }
                }
              }
            }
          }
        }
        conn.Close();
      }

      return s_ReturnResults;
    }



      public static List<CropRecordsPCL.Models.TissueTestSampleIDInfo> GetTissueTestSampleNames(DBInfo dbinfo)
      {
          List<CropRecordsPCL.Models.TissueTestSampleIDInfo> s_ReturnResults = new List<CropRecordsPCL.Models.TissueTestSampleIDInfo>();

          // Unlike the search, this query joins only fields, so samples without a field area row
          // are still listed.
          string commandString = "SELECT tissuetestsamplenames.samplename, tissuetestsamplenames.tissuetestsamplenameid, fields.fieldid, fields.fieldname, tissuetestsamplenames.tissuetestfieldareaid FROM tissuetestsamplenames inner join fields on tissuetestsamplenames.fieldid = fields.fieldid WHERE fields.deleted=0 and tissuetestsamplenames.deleted=0 and tissuetestsamplenames.obsolete=0 ORDER BY fields.fieldname, tissuetestsamplenames.samplename";
          using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
          {
              conn.Open();
              using (SQLiteCommand cmd = new SQLiteCommand(commandString, conn))
              {
                  using (DataTable dt = new DataTable())
                  {
                      using (var adapter = new SQLiteDataAdapter(cmd))
                      {
                          adapter.Fill(dt);
                          if (dt != null)
                          {
                              if (dt.Rows.Count > 0)
                              {
                                  foreach (DataRow iRow in dt.Rows)
                                  {
                                      Guid TissueTestSampleNameID = (Guid)iRow["tissuetestsamplenameid"];
                                      string samplename = iRow["samplename"].ToString();
                                      Guid fieldid = (Guid)iRow["fieldid"];
                                      string fieldname = iRow["fieldname"].ToString();
                                      Guid tissuetestfieldareaid= (Guid)iRow["tissuetestfieldareaid"];

                                      // Only add if name isn't empty
                                      if (samplename.CompareTo("") != 0)
                                      {
                                          // Rows with an empty sample name were skipped just
                                          // above, so every item has a name that AssignField can
                                          // match against.
                                          CropRecordsPCL.Models.TissueTestSampleIDInfo item = new CropRecordsPCL.Models.TissueTestSampleIDInfo(TissueTestSampleNameID, samplename, fieldid, fieldname, tissuetestfieldareaid);
                                          s_ReturnResults.Add(item);
                                      }
                                  }

                              }
                          }
                      }
                  }
              }
              conn.Close();
          }

          return s_ReturnResults;
      }

      /// <summary>
      /// Extension on TissueTest. It sets TissueTestSampleNameID only when at least one match
      /// exists and otherwise leaves the test unchanged.
      /// </summary>
      public static TissueTestAssignFieldResult AssignField(this TissueTest tissuetest, List<CropRecordsPCL.Models.TissueTestSampleIDInfo> TissueTestSampleNames)
    {
        var result = new TissueTestAssignFieldResult();

        // AssignField takes the tissue test object passed and the available fieldnames and determines if there are any matches.  
        // If there are text submitted by the user is just attempted to be matched with the present field names

      var sampleid = tissuetest.SampleID;
        foreach (var fieldpair in TissueTestSampleNames)
      {
        // The first test is string.Compare, which is culture-sensitive and case-sensitive.
        if (string.Compare(sampleid, fieldpair.TissueTestSampleName) == 0)
        {
          result.Matches.Add(fieldpair);
        }
        else
        {
          // If that test fails, spaces are removed from both sides and the results are compared
          // ordinally. SampleID A 1 and sample name A1 both become A1 and match, but other
          // whitespace such as tabs is kept.
          var csampleid = sampleid.Replace(" ", "");
          var cname = fieldpair.TissueTestSampleName.Replace(" ", "");

          if (string.CompareOrdinal(csampleid, cname) == 0)
          {
            result.Matches.Add(fieldpair);
          }
        }
      }

      //At this point you start deciding what the best outcome is
      if (result.MatchCount > 0)
      {
        //First sample with a non-empty tissuetest field area
        var samplewithareainfo = result.Matches.FirstOrDefault(t => t.TissueTestFieldAreaID != Guid.Empty);
        // A match that has a field area is preferred. For matches [X with no area, Y with an
        // area], Y is picked.
        if (samplewithareainfo != null)
        {
          tissuetest.TissueTestSampleNameID = samplewithareainfo.TissueTestSampleNameID;
        }
        else
        {
          // When no match carries an area, the first match in list order is used.
          tissuetest.TissueTestSampleNameID = result.Matches[0].TissueTestSampleNameID;
        }

      }
      // Matches holds every candidate in list order, not only the one that was chosen.
      return result;
    }


  }
}
