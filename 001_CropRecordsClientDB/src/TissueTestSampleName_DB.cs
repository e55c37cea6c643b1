/*
 * Appends the SQL that creates the sample name table to a caller-supplied list of schema changes;
 * nothing runs against a database here.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class TissueTestSampleName_DB
    {

        public static void CreateTable(List<string> ChangesToMake)
        {
            // COLLATE NOCASE makes equality tests and ORDER BY on samplename ignore case.
            ChangesToMake.Add("CREATE TABLE tissuetestsamplenames(" +
    "tissuetestsamplenameid GUID NOT NULL," +
    "deleted INTEGER DEFAULT 0," +
    "samplename Text COLLATE NOCASE," +
    "fieldid GUID NOT NULL," +
    "tissuetestfieldareaid GUID NOT NULL," +
    "sortorder INTEGER DEFAULT 0," +
    "obsolete INTEGER DEFAULT 0," +
    "CONSTRAINT tissuetestsamplenames_pkey PRIMARY KEY (tissuetestsamplenameid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {

        }
    }
}
