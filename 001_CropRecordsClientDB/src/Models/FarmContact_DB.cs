/*
 * Appends the CREATE TABLE statement for farmcontacts, which links a contact id to a farm id, to
 * the caller's list of schema changes.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FarmContact_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The columns from isconsultant through isfieldscoutingoperator, plus
            // wholefarmpermission, are separate INTEGER flags defaulting to 0, so one row can mark
            // several roles at once. Nothing makes a contactid and farmid pair unique.
            ChangesToMake.Add("CREATE TABLE farmcontacts" +
                "(" +
                "farmcontactid GUID NOT NULL," +
                "contactid GUID NOT NULL," +
                "farmid GUID NOT NULL," +
                "isconsultant INTEGER DEFAULT 0," +
                "isfarmer INTEGER DEFAULT 0," +
                "isowner INTEGER DEFAULT 0," +
                "issprayoperator INTEGER DEFAULT 0," +
                "isharvester INTEGER DEFAULT 0," +
                "isvariablerateoperator INTEGER DEFAULT 0," +
                "isseederoperator INTEGER DEFAULT 0," +
                "issoiltestoperator INTEGER DEFAULT 0," +
                "isfieldoperator INTEGER DEFAULT 0," +
                "isfertilizeroperator INTEGER DEFAULT 0," +
                "isfieldscoutingoperator INTEGER DEFAULT 0," +
                "wholefarmpermission INTEGER DEFAULT 0," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "CONSTRAINT farmcontacts_pkey PRIMARY KEY (farmcontactid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
