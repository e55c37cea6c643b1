/*
 * Searches soil test sample names by substring and returns one search result per matching row.
 * Each result holds the sample's field name, its field area name, and the farm names of its field.
 * Each result row also loads its Field to get those farm names.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestSampleName_Manager
    {
        /// <summary>
        /// Returns sample names that contain the search text, skipping deleted or obsolete names and
        /// names on deleted fields, ordered by name (as TissueTestSampleName_Manager does for tissue
        /// samples).
        /// </summary>
        public static List<SoilTestSampleNameSearchResult> FindSoilTestSampleNames(DBInfo dbinfo, string SoilTestSampleNameSearchString)
        {
            var soiltestsamplenames = new List<SoilTestSampleNameSearchResult>();
            // The inner joins leave out any sample name whose field or field area row is missing.
            // Deleted fields are filtered out, but field areas are not checked for deletion.
            string cmdstring = "Select soiltestsamplenames.*, fields.fieldname, soiltestfieldareas.fieldarea " +
                "FROM (soiltestsamplenames INNER JOIN fields ON soiltestsamplenames.fieldid = fields.fieldid) " +
                "INNER JOIN soiltestfieldareas ON soiltestsamplenames.soiltestfieldareaid = soiltestfieldareas.soiltestfieldareaid " +
                "WHERE samplename LIKE @searchstring and soiltestsamplenames.deleted=0 and soiltestsamplenames.obsolete=0 and fields.deleted=0 order by samplename";

            using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(cmdstring, conn))
                {
                    // Wrapping the text in % makes this a contains match. For example, an empty
                    // search string becomes "%%" and matches every name, and any % or _ typed by
                    // the user acts as a wildcard.
                    cmd.Parameters.AddWithValue("@searchstring", "%" + SoilTestSampleNameSearchString + "%");
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var da = new SQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);
                            foreach (System.Data.DataRow dr in dt.Rows)
                            {
                                var soiltestsamplename = new SoilTestSampleNameSearchResult();
                                // A direct cast, so the provider must return this column as a
                                // Guid.
                                soiltestsamplename.FieldID = (Guid)dr["fieldid"];
                                // Loads the field once per result row. When the field is not
                                // found, FarmName is left unset.
                                var field = new Field(dbinfo, soiltestsamplename.FieldID);
                                if (field.ExistsInDatabase)
                                {
                                    soiltestsamplename.FarmName = FieldManager.GetFarmNames(field);
                                }
                                soiltestsamplename.FieldName = dr["fieldname"].ToString();
                                soiltestsamplename.SoilTestFieldArea = dr["fieldarea"].ToString();
                                soiltestsamplename.SoilTestSampleName = dr["samplename"].ToString();
                                soiltestsamplename.SoilTestSampleNameID = (Guid)dr["soiltestsamplenameid"];
                                soiltestsamplenames.Add(soiltestsamplename);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return soiltestsamplenames;
        }
    }
}
