/*
 * Queues the multiplekmzexportsettings table with a seeded row 1 that holds utmzone 13 and empty
 * directory strings.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.Messaging
{
    public static class MultipleKMZExportSettings_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {

            ChangesToMake.Add(@"CREATE TABLE multiplekmzexportsettings(multiplekmzexportsettingid INTEGER NOT NULL,utmzone INTEGER default 0,sourcedirectory text,destinationdirectory text,autoupdatedestination text,CONSTRAINT multiplekmzexportsettings_pkey PRIMARY KEY (multiplekmzexportsettingid));");
            ChangesToMake.Add(@"INSERT INTO multiplekmzexportsettings (multiplekmzexportsettingid, utmzone, sourcedirectory,destinationdirectory,autoupdatedestination) VALUES (1,13,'','','') ");
        }

        public static void Update1(List<string> ChangesToMake)
        {
            // The column has no default, so existing rows get NULL; the UPDATE then sets it to an
            // empty string, the same value the seed row uses.
            ChangesToMake.Add(@"ALTER TABLE multiplekmzexportsettings ADD COLUMN autoupdatedestination text");
            ChangesToMake.Add(@"UPDATE multiplekmzexportsettings SET autoupdatedestination=''");
        }
    }
}
