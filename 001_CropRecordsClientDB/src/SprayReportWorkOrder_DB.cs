using CropRecordsPCL.Models;
using CropRecordsPCL;
using System.Collections.Generic;

namespace CropRecordsClientDB;

public static class SprayReportWorkOrder_DB
{
    //BIG NOTE
    //DO NOT USE THIS TO AFFECT DATA IN CLIENTS THAT RELIES ON CLIENTS BEING ON SAME REVISION FOR COMMUNICATION PROTOCOLS
    //USE UPDATE1 FOR THAT AREA OF THE CODE. THIS AREA OF CODE IS FOR USE WITH CLIENT DATABASES TO NOT CHANGE REVISION SYNC COMMS

    public static void CreateTable(List<string> ChangesToMake)
    {
        // sortorder defaults to 0 at the table level, but rows written through the row classes
        // usually carry their own tick-based value.
        ChangesToMake.Add("CREATE TABLE sprayreportworkorders(sprayreportworkorderid GUID NOT NULL,sprayreportid GUID NOT NULL,fieldworkorderid GUID NOT NULL,sortorder INTEGER default 0,deleted INTEGER DEFAULT 0,CONSTRAINT sprayreportworkorders_pkey PRIMARY KEY (sprayreportworkorderid));");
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
