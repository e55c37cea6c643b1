/*
 * Produces the schema for the filereferences table as SQL text appended to a change list the
 * caller owns; nothing here runs the SQL. CreateTable adds one CREATE TABLE statement and Update1
 * adds nothing, so a fresh database ends up with the table exactly as CreateTable defines it.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class FileReference_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The primary key on filereferenceid rejects a second row with the same id. Deleted,
            // obsolete and uploaded are integer flags that default to 0, and both date columns
            // hold tick counts rather than date text.
            ChangesToMake.Add("CREATE TABLE filereferences" +
                                                        "(filereferenceid GUID NOT NULL," +
                                                        "deleted INTEGER DEFAULT 0," +
                                                        "obsolete INTEGER DEFAULT 0," +
                                                        "filedatechangedticks INTEGER default 0," +
                                                        "filedatecreatedticks INTEGER default 0," +
                                                        "md5checksum Text," +
                                                        "sha1checksum Text," +                                                        
                                                        "filesize INTEGER default 0," +
                                                        "filename Text," +
                                                        "uploaded INTEGER default 0," +
                                                       "CONSTRAINT filereferences_pkey PRIMARY KEY (filereferenceid));");
        }



        /// <summary>
        /// Adds no statements, so ChangesToMake comes back unchanged.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
         
        }
    }
}
