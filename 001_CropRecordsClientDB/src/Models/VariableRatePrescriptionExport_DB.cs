/*
 * Adds the CREATE TABLE statement for variablerateprescriptionexports to the caller's list. Each
 * row records one export of a prescription for a farm, field and crop planting. It stores the
 * exported CSV text, the file names and paths, the time in ticks, and an integer obsolete flag.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class VariableRatePrescriptionExport_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variablerateprescriptionexports(variablerateprescriptionexportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,variablerateprescriptionid GUID NOT NULL,farmcontactid GUID NOT NULL,exporttimestampticks INTEGER DEFAULT 0,prescriptiontype Text,description Text,exportedcsv Text,obsolete INTEGER DEFAULT 0,prescriptionfilename Text,destinationfilepath Text,CONSTRAINT variablerateprescriptionexports_pkey PRIMARY KEY (variablerateprescriptionexportid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
