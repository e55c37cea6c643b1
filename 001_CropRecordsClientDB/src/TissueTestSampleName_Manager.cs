/*
 * Searches sample names by substring and returns them with their field name, farm names and field
 * area. One SQL query joins sample names to fields and field areas and filters out deleted and
 * obsolete rows. Each resulting row then becomes a search result, with a separate Field lookup per
 * row to fetch farm names through FieldManager.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class TissueTestSampleName_Manager 
    {


        /// <summary>
        /// Returns an empty list, not null, when nothing matches.
        /// </summary>
        public static List<TissueTestSampleNameSearchResult> FindTissueTestSampleNames(DBInfo dbinfo, string TissueTestSampleNameSearchString)
        {
            var tissuetestsamplenames = new List<TissueTestSampleNameSearchResult>();
            // Inner joins drop any sample name whose field or field area row is missing. Only
            // sample names that are not deleted and not obsolete, on fields that are not deleted,
            // are returned, sorted by samplename with its NOCASE collation.
            string cmdstring = "Select tissuetestsamplenames.*, fields.fieldname,fields.deleted, tissuetestfieldareas.fieldarea " +
                "FROM (tissuetestsamplenames INNER JOIN fields ON tissuetestsamplenames.fieldid = fields.fieldid) " +
                "INNER JOIN tissuetestfieldareas ON tissuetestsamplenames.tissuetestfieldareaid = tissuetestfieldareas.tissuetestfieldareaid " +
                "WHERE samplename LIKE @searchstring and tissuetestsamplenames.deleted=0 and tissuetestsamplenames.obsolete=0 and fields.deleted=0 order by samplename";

            using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(cmdstring, conn))
                {

                    // Wrapping in % makes a substring match: "leaf" becomes "%leaf%" and matches
                    // "Upper Leaf 2". An empty or null search string becomes "%%" and matches
                    // every non-null name; a % or _ in the input acts as a wildcard.
                    string searchstring1 = "%" + TissueTestSampleNameSearchString + "%";
                    cmd.Parameters.AddWithValue("@searchstring", searchstring1);
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var da = new SQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                TissueTestSampleNameSearchResult tissuetestsamplename;
                                foreach (System.Data.DataRow dr in dt.Rows)
                                {
                                    tissuetestsamplename = new TissueTestSampleNameSearchResult();
                                    tissuetestsamplename.FieldID = (Guid)dr["fieldid"];
                                    // This is one extra database lookup per result row; if the
                                    // field is not found, FarmName keeps the search result's
                                    // default.
                                    var field = new Field(dbinfo, tissuetestsamplename.FieldID);
                                    if (field.ExistsInDatabase)
                                    {
                                        tissuetestsamplename.FarmName = FieldManager.GetFarmNames(field);

                                    }
                                    // ToString turns a NULL column value into an empty string
                                    // rather than throwing.
                                    tissuetestsamplename.FieldName = dr["fieldname"].ToString();
                                    tissuetestsamplename.TissueTestFieldArea = dr["fieldarea"].ToString();
                                    tissuetestsamplename.TissueTestSampleName = dr["samplename"].ToString();
                                    tissuetestsamplename.TissueTestSampleNameID = (Guid)dr["tissuetestsamplenameid"];

                                    tissuetestsamplenames.Add(tissuetestsamplename);
                                }
                            }
                        }
                    }
                }
                conn.Close();

            }
            return tissuetestsamplenames;


        }


    }
}
