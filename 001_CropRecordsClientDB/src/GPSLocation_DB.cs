/*
 * Builds the gpslocations schema as SQL appended to a change list the caller owns. The columns
 * match the ones GPSLocation and GPSLocation_FastUpdate read and write.
 */
using System.Collections.Generic;
namespace CropRecordsClientDB
{
    public static class GPSLocation_DB
    {       
        
       

        public static void CreateTable(List<string> ChangesToMake)
        {
            

            // Coordinates are REAL and default to 0.0, datecreated holds ticks as INTEGER, and
            // deleted is a 0/1 flag. The primary key rejects duplicate ids; GPSLocation avoids
            // that by checking before it inserts, and the fast path by using INSERT OR REPLACE.
            ChangesToMake.Add("CREATE TABLE gpslocations" +
                                                       "(gpslocationid GUID NOT NULL," +
                                                       "deleted INTEGER default 0," +
                                                        "latitude REAL DEFAULT 0.0," +
                                                        "datecreated INTEGER default 0" +
                                                        ",longitude REAL DEFAULT 0.0," +
                                                        "altitude REAL DEFAULT 0.0," +
                                                        "accuracy REAL DEFAULT 0.0," +
                                                        "altitudeaccuracy REAL DEFAULT 0.0," +
                                                        "heading  REAL DEFAULT 0.0," +                                                  
                                                        "CONSTRAINT gpslocations_pkey PRIMARY KEY (gpslocationid));");

       
        }

        /// <summary>
        /// Adds no statements, so the list is left unchanged.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
}
