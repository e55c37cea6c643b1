using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.WKT;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public static class SoilTestSampleNameShapeImporter
    {
        /// <summary>
        /// ok, things get confusing here. Soil test Sample Names have been handled differently for years.
        /// so things that mean one thing in one spot mean another in another spot.
        /// as an example.
        /// the name of a zone -- a plot of land defined in a shape file -- is the Soil Test sample Name Id, 
        /// or Key value teying SoilTEstFieldArea to SoilTest
        /// 
        /// To complicated things, a zone does not have one sample  
        /// location, but may have multiple.
        /// 
        /// In Addition, in workflow, we have no need to create a SoilTestSampleName record, merely a name (sample name)
        /// and the polygon from which the name is located.
        /// 
        /// 
        /// 
        /// Finally, the defined sample loaction is not in the loaction of the the polygon it is in -- it is a defined location
        /// 
        /// 
        /// Shape file attributes with sample locations are AUTO_ID (zone name), and LATITUDE, LONGITUDE. the primary key.
        /// LATITUDE, LONGITUDE are well known (x,y), area AUTO_ID (zone name) is not well known.
        /// 
        /// in what follows in import we do the following:
        /// the shape file attribute with is read is "AUTO_ID" or zone.
        /// 
        /// since the importer presupposes the existing of SoilTestFieldAreas polygons, and loading and naming them, we use AUTO_ID to get its name, and with this
        /// name we can access the SoilTestFieldArea polygon
        /// 
        /// we can now creat a SoilTestSampleName stub,  add it to the database (check if it is already exohts) and process th sample locatoion from ther raw reading.
        /// 
        /// 
        /// in the current generation (as apposed to the previous generation), the SoilTestFieldArea "zones" have some alpha, numeric properties to them -- they do not matter.
        /// we pass over  those alpha characters -- we are interested in the number.
        /// 
        /// a pre-condition: the number returned should be an existing SoilTestFieldName Id greater than 0 -- it is the key for both SoilTestSampleName and SoilTestFieldArea
        /// sicne all SoilTestSampleNames are connected to SoilTestFieldAreas filled by a farmer. BUT there is always the case that some sample location in the sample file are not connected to a polygon -- a "Zone hole" we call it.;
        /// in the Workflow, (or Workspace wizard) these soild test sample names are not reporooured or given back to users.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Dictionary<int, List<CRPointD2>> ImportSampleLocations(string filePath)
        {
            // Each entry is one point feature from the file with its raw AUTO_ID text; non-point
            // features are already dropped.
            List<(CRWKT_Point, string)> rawSampleLocations = ReadSampleLocations2(filePath);

            Dictionary<int, List<CRPointD2>> zoneNameAndSamples = new Dictionary<int, List<CRPointD2>>();

            foreach (var (location, zoneName) in rawSampleLocations)
            {
                //flip coordinates around here like a competent developer
                double xFlipped = location.Longitude;
                double yFlipped = location.Latitude;

                // Strips NUL characters, which pad fixed-width text attributes in the file's
                // table; without this, "12\0\0" never parses.
                string zone0 = zoneName.Replace("\0", string.Empty);

                // An empty or all-NUL label is skipped, so its point is dropped rather than filed
                // under a zone.
                if (zone0.Length > 0)
                {
                    string zone = zone0.ToLowerInvariant();
                    // Trailing letters are trimmed one at a time until the last character is a
                    // digit, e.g. "12ab" becomes "12".
                    string alpha = zone.Substring(zone.Length - 1, 1);

                    //remvoe aph characters, check of numeric
                    while (!int.TryParse(alpha, out int checkNumber))
                    {
                        zone = zone.Substring(0, zone.Length - 1);
                        if (zone.Length == 0)
                        {
                            // A label with no digits trims down to empty, and the TryParse below
                            // then rejects it.
                            break;
                        }
                        alpha = zone.Substring(zone.Length - 1, 1);
                    }

                    // Only trailing letters are removed, so a label with letters before the
                    // number, such as "a12", still fails here and its point is dropped.
                    if (int.TryParse(zone, out int zoneNumber))
                    {
                        // Points sharing a zone number go into one list, so "12a" and "12b" both
                        // land under zone 12.
                        if (!zoneNameAndSamples.TryGetValue(zoneNumber, out List<CRPointD2>? samples))
                        {
                            samples = new List<CRPointD2>();
                            zoneNameAndSamples[zoneNumber] = samples;
                        }

                        // Latitude is passed as the first argument and longitude as the second,
                        // the reverse of the WKT point's x/y order.
                        samples.Add(new CRPointD2(yFlipped, xFlipped));
                    }
                }
            }

            return zoneNameAndSamples;
        }

        private static List<(CRWKT_Point, string)> ReadSampleLocations2(string shapeFilePath)
        {
            var shapeFileRecords = ShapeFileManagerNetTopology.GetShapeFileFeatures(shapeFilePath);

            List<(CRWKT_Point, string)> returnValue = new List<(CRWKT_Point, string)>();

            foreach (var shapeFile in shapeFileRecords)
            {
                // Only point geometries carry sample locations; polygons and other shapes in the
                // file are ignored.
                if (shapeFile.Geometry.GeometryType.ToLowerInvariant() == "point")
                {
                    CRWKT_Point cr_location = new CRWKT_Point(shapeFile.Geometry.ToString());
                    // Every point feature must have an AUTO_ID attribute; this is the zone label
                    // parsed by ImportSampleLocations.
                    string name = shapeFile.Attributes["AUTO_ID"].ToString();

                    returnValue.Add((cr_location, name));
                }
            }

            return returnValue;
        }
    }
}
