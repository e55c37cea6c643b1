/*
 * Supplies the CREATE TABLE statement for cropinsects by appending it to the caller's schema
 * change list; InitializeData adds no seed data.
 */
using NLog;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  public static class CropInsect_DB
  {
    public static void CreateTable(List<string> ChangesToMake)
    {
      // Insect names compare case-insensitively, and cropinsectid is the primary key.
      ChangesToMake.Add("CREATE TABLE cropinsects(cropinsectid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,cropid GUID NOT NULL,insectname Text COLLATE NOCASE,CONSTRAINT cropinsects_pkey PRIMARY KEY (cropinsectid));");
    }

    public static void InitializeData(DBInfo dbinfo)
    {
    }
  }
}
