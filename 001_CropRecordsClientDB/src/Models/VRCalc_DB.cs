/*
 * Adds the CREATE TABLE statement for vrcalcs to the caller's list. Each row stores a calculation
 * as JSON text with a version column. It is tied to a prescription, field, crop planting and
 * vrcalcbatch id.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class VRCalc_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE vrcalcs(vrcalcid GUID NOT NULL,deleted INTEGER DEFAULT 0,variablerateprescriptionid GUID NOT NULL,farmcontactid GUID NOT NULL,datecreatedticks INTEGER DEFAULT 0,vrcalcjson text,vrcalcjsonversion text,farmid GUID NOT NULL,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,description text,vrcalcbatchid GUID NOT NULL,CONSTRAINT vrcalc_pkey PRIMARY KEY (vrcalcid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

    }
}
