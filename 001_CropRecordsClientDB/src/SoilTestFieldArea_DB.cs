/*
 * Collects schema SQL for the soiltestfieldareas table into a caller's list instead of running it.
 */
using System.Collections.Generic; 
namespace CropRecordsClientDB
{
    public static class SoilTestFieldArea_DB
    {
        
        public static void CreateTable(List<string> ChangesToMake)
        {
            // fieldarea uses COLLATE NOCASE, so equality lookups on the name ignore case.
            ChangesToMake.Add("CREATE TABLE soiltestfieldareas(soiltestfieldareaid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldarea Text COLLATE NOCASE,obsolete integer default 0,sortorder integer default 0,CONSTRAINT soiltestfieldareas_pkey PRIMARY KEY (soiltestfieldareaid));");
        }
        /// <summary>
        /// Adds no changes.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {

        }
    }
}
