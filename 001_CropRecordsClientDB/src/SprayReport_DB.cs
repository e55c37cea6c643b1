using CropRecordsPCL.Models;
using CropRecordsPCL;
using System.Collections.Generic;

namespace CropRecordsClientDB;

public static class SprayReport_DB
{
    //BIG NOTE
    //DO NOT USE THIS TO AFFECT DATA IN CLIENTS THAT RELIES ON CLIENTS BEING ON SAME REVISION FOR COMMUNICATION PROTOCOLS
    //USE UPDATE1 FOR THAT AREA OF THE CODE. THIS AREA OF CODE IS FOR USE WITH CLIENT DATABASES TO NOT CHANGE REVISION SYNC COMMS

    public static void CreateTable(List<string> ChangesToMake)
    {
        // Report dates and statuses are INTEGER columns with a default of 0, so a row inserted
        // without them reads back 0 rather than null.
        ChangesToMake.Add("CREATE TABLE sprayreports(sprayreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,issued integer DEFAULT 0,sprayreportdate INTEGER DEFAULT 0,sprayreportpath Text,sprayreportstatus integer DEFAULT 0,description Text,herbicideusedreportpath Text,herbicideusedreportstatus integer DEFAULT 0,herbicideusedreportdate INTEGER DEFAULT 0,herbicidesummaryreportpath Text,herbicidesummaryreportstatus integer DEFAULT 0,herbicidesummaryreportdate INTEGER DEFAULT 0,createdbyfarmcontactid GUID NOT NULL,CONSTRAINT sprayreports_pkey PRIMARY KEY (sprayreportid));");
    }

    public static void InitializeData(DBInfo dbinfo)
    {
    }

    /// <summary>
    /// Left empty; changes that need every client to be on the same revision go here, not in
    /// CreateTable.
    /// </summary>
    public static void Update1(List<string> ChangesToMake)
    {
    }
}
