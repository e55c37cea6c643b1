/*
 * Appends the usereulastatus DDL to the caller's schema change list: one row per user ID, with an
 * empty pending version by default.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class UserEulaStatusDB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add($@"
                    CREATE TABLE usereulastatus(
                        userid GUID NOT NULL PRIMARY KEY , 
                        iseulapending bool NOT NULL,
                        pendingeulaversion text DEFAULT ''
                    );");
        }
    }
}
