/*
 * Supplies the CREATE TABLE statement for cropinsectseverities by appending it to the caller's
 * list of schema changes; InitializeData adds no seed data.
 */
using NLog;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  public static class CropInsectSeverity_DB
  {
    public static void CreateTable(List<string> ChangesToMake)
    {
      // Severity compares case-insensitively, sortorder defaults to 0, and cropinsectseverityid is
      // the primary key.
      ChangesToMake.Add("CREATE TABLE cropinsectseverities(cropinsectseverityid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropinsectid GUID NOT NULL,severity Text COLLATE NOCASE,sortorder INTEGER DEFAULT 0,CONSTRAINT cropinsectseverities_pkey PRIMARY KEY (cropinsectseverityid));");
    }

    public static void InitializeData(DBInfo dbinfo)
    {
    }
  }
}
