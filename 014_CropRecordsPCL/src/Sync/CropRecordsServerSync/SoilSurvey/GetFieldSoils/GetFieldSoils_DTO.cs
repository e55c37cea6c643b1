/*
 * Holds a field's soil polygons as WKT text and turns them into geometry objects.
 * ToPolygonDataDictionary parses each polygon's WKT with NetTopologySuite and keeps only those
 * that parse to a MultiPolygon, keyed by PolyID. The zone soils and soils lists are carried over
 * next to the parsed geometry.
 */
using BitMiracle.LibTiff.Classic;
using CropRecordsPCL.Models.SwatSoils;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync.CropRecordsServerSync.SoilSurvey.GetFieldSoils
{
    public class GetFieldSoils_DTO
    {

        public List<SoilPolygon> Polygons { get; set; } = new List<SoilPolygon>();
    }

    public static class GetFieldSoils_DTO_Extensions
    {
        /// <summary>
        /// Converts Polygons to dictionary
        /// </summary>
        public static Dictionary<string, SoilPolygonData> ToPolygonDataDictionary(this GetFieldSoils_DTO dto)
        {
            // One reader is reused for every polygon in the loop.
            WKTReader reader = new WKTReader();
            Dictionary<string, SoilPolygonData> polyDict = new Dictionary<string, SoilPolygonData>();

            foreach (SoilPolygon poly in dto.Polygons)
            {
                // Malformed WKT makes the reader throw, and the exception ends the whole
                // conversion.
                var reading = reader.Read(poly.WKT);
                // A plain POLYGON or any other geometry type fails this cast and is skipped, so it
                // does not appear in the dictionary.
                MultiPolygon? multiPoly = reading as MultiPolygon;
                if (multiPoly != null)
                {
                    // Assigning through the indexer means a repeated PolyID overwrites the earlier
                    // entry, so the last one wins.
                    polyDict[poly.PolyID] = new SoilPolygonData
                    {
                        Polygon = multiPoly,
                        ZoneSoils = poly.ZoneSoils,
                        Soils = poly.Soils,
                    };
                }
            }

            return polyDict;
        }
    }
}
