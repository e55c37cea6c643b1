/*
 * Supplies fixture data for SWAT map tests: the path of a KMZ test file and a list of sample
 * points with their expected zones.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.GIS
{
    public static class SwatMapsKMZ_Manager
    {
        public static string GetUnitTestSwatMapKMZPath()
        {
            // Climbs three folders from the executing assembly's folder, then appends the
            // test-data folder; the relative parts use backslash separators.
            var directory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var upTwo = System.IO.Path.GetFullPath(System.IO.Path.Combine(directory, @"..\..\..\"));
            var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(upTwo, @"TestData\SWAT MAP.kmz"));
            return fullPath;
        }

        public static List<(Guid ElnorexId, string BucketName, string BucketPath, string ExtraJson, string Json, bool Sampled, int Zone, (double Lat, double Lon))> GetUnitTestSWATMapTestingCoordinates()
        {
            // Each call creates new GUIDs, so the ids differ between calls. The expected zones run
            // from 0 to 10, only the entries for zones 5 and 10 are marked as sampled, and every
            // point lies near latitude 52.41, longitude -104.44.
            return new List<(Guid ElnorexId, string BucketName, string BucketPath, string ExtraJson, string Json, bool Sampled, int Zone, (double Lat, double Lon))>
            {
      (Guid.NewGuid(), "elnorexname0","bucketname0","imagepath0","extrajson0", false, 0, (Lat: 52.41235, Lon:-104.446615)),
      (Guid.NewGuid(), "elnorexname1","bucketname1","imagepath1","extrajson1", false, 1, (Lat: 52.407599, Lon: -104.446684)),
      (Guid.NewGuid(), "elnorexname2","bucketname2","imagepath2","extrajson2", false, 2, (Lat: 52.40731, Lon: -104.445801)),
      (Guid.NewGuid(), "elnorexname3","bucketname3","imagepath3","extrajson3", false, 3, (Lat: 52.407255, Lon: -104.443418)),
      (Guid.NewGuid(), "elnorexname4","bucketname4","imagepath4","extrajson4", false, 4, (Lat: 52.406707, Lon: -104.447295)),
      (Guid.NewGuid(), "elnorexname5","bucketname5","imagepath5","extrajson5", true, 5, (Lat: 52.406721, Lon: -104.447784)),
                (Guid.NewGuid(), "elnorexname6","bucketname6","imagepath6","extrajson6", false, 6, (Lat: 52.406455, Lon: -104.449496)),
                (Guid.NewGuid(), "elnorexname7","bucketname7","imagepath7","extrajson7", false, 7, (Lat: 52.406686, Lon: -104.449945)),
                (Guid.NewGuid(), "elnorexname8","bucketname8","imagepath8","extrajson8", false, 8, (Lat: 52.410662, Lon: -104.443399)),
                (Guid.NewGuid(), "elnorexname9","bucketname9","imagepath9","extrajson9", false, 9, (Lat: 52.412376, Lon: -104.442098)),
                (Guid.NewGuid(), "elnorexname10","bucketname10","imagepath10","extrajson10", true, 10, (Lat: 52.412700, Lon: -104.441320))
            };
        }
    }
}
