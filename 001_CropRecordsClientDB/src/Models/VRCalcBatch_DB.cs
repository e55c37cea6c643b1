/*
 * Adds the SQL for vrcalcbatches to the caller's list. Each batch belongs to a farm and a farm
 * contact, with a creation time in ticks and a description.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class VRCalcBatch_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE vrcalcbatches(vrcalcbatchid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmcontactid GUID NOT NULL,datecreatedticks INTEGER DEFAULT 0,farmid GUID NOT NULL,description text,CONSTRAINT vrcalcbatch_pkey PRIMARY KEY (vrcalcbatchid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
