/*
 * Appends the CREATE statement for the herbicides table, one row per herbicide product.
 */
using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Enums;

namespace CropRecordsClientDB.Models;

public static class Herbicide_DB
{
    public static void CreateTable(List<string> ChangesToMake)
    {
        // Only the herbicide name uses COLLATE NOCASE; additive, donotfreeze, obsolete and deleted
        // are INTEGER flags defaulting to 0, and the other details are free text.
        ChangesToMake.Add("CREATE TABLE herbicides(herbicideid GUID NOT NULL,obsolete INTEGER DEFAULT 0,herbicide Text COLLATE NOCASE,hoursrainfast Text,surfactant Text,additive INTEGER default 0,herbicidegroup Text,manufacturer Text,tankmixes Text,recroppingrestrictions Text,watervolumes Text,producttype Text,donotfreeze INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,country Text,CONSTRAINT herbicides_pkey PRIMARY KEY (herbicideid));");
    }
    public static void InitializeData(DBInfo dbinfo)
    {
    }
}
