/*
 * Adds SQL statements for the cropreportfields table to a list supplied by the caller; nothing
 * here runs them.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class CropReportField_DB
    {
        /// <summary>
        /// Makes cropreportfieldid the primary key and gives deleted a default of 0. Also adds
        /// indexes on the key and on cropreportid for lookups by report.
        /// </summary>
        public static void CreateTable(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE cropreportfields(cropreportfieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,cropreportid GUID NOT NULL,fieldid GUID NOT NULL,notes Text,recroppingrestrictions Text,annuals Text,winterannualsperennials Text,CONSTRAINT cropreportfields_pkey PRIMARY KEY (cropreportfieldid));");
            ChangesToMake.Add("CREATE INDEX cropreportfields_primary_key ON cropreportfields(cropreportfieldid);");
            ChangesToMake.Add("CREATE INDEX cropreportfields_cropreportid_key ON cropreportfields(cropreportid);");
        }

        /// <summary>
        /// Adds no rows.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Queues the same two CREATE INDEX statements that CreateTable already adds.
        /// </summary>
        public static void Update1(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE INDEX cropreportfields_primary_key ON cropreportfields(cropreportfieldid);");
            ChangesToMake.Add("CREATE INDEX cropreportfields_cropreportid_key ON cropreportfields(cropreportid);");
        }
    }
}
