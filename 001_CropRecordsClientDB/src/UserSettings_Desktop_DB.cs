/*
 * Adds the CREATE TABLE statement for usersettings to the caller's list of schema changes without
 * running it. userid is the primary key, and both text columns default to ''.
 */
using CropRecordsPCL.Sync.UserSettings;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CropRecordsClientDB
{
    public static class UserSettings_Desktop_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE usersettings(userid GUID NOT NULL,usersettingsdata Text default '',usersettingsverifier Text default '',CONSTRAINT usersettings_pkey PRIMARY KEY (userid));");
        }
    }
}
