/*
 * Builds placemark lookups keyed by string ids. One lookup comes from SWAT zone groups, keyed by
 * each group's first zone id, plus a fixed transparent "Zone 0" entry. The other comes from a
 * soil-details dictionary, where each description is assembled as multi-line text. Dictionary.Add
 * throws on duplicate keys, so a group whose first id is 0, or two groups sharing a first id,
 * raises an ArgumentException.
 */
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using SkiaSharp;
using System.Collections.Generic;
using CropRecordsPCL.Models.SwatSoils;

namespace JalmeDor.Core.GIS.KML.Helpers
{
    public static class PlacemarkCreator
    {
        public static Dictionary<string, Placemark> CreateZonePlacemarks(List<SwatZoneGroup> swatZoneGroupSet)
        {
            var placemarks = new Dictionary<string, Placemark>();

            // The zone 0 entry is added before the groups, so it is always present and its key is
            // already taken.
            var placemark = new Placemark("Zone 0", SKColors.Transparent, "Zone 0");
            placemarks.Add(0.ToString(), placemark);

            foreach (var swatZoneGroup in swatZoneGroupSet)
            {
                var plcaemark = new Placemark()
                {
                    Name = swatZoneGroup.Description,
                    Description = swatZoneGroup.Description,
                    Color = swatZoneGroup.Color
                };
                // Only the group's first zone id becomes a key, so the other ids in the group get
                // no placemark here. A group with an empty ZoneIDs list throws.
                placemarks.Add(swatZoneGroup.ZoneIDs[0].ToString(), plcaemark);
            }

            return placemarks;
        }

        public static Dictionary<string, Placemark> CreatePlacemarkDictionary(Dictionary<string, SoilDetails> soilsDictionary)
        {
            var placemarks = new Dictionary<string, Placemark>();
            // Keys come from the source dictionary, so they are already unique and Add cannot
            // collide.
            foreach (var consolidatedSoil in soilsDictionary)
            {
                var soilDescription = BuildSoilDescription(consolidatedSoil.Value);
                var placemark = new Placemark()
                {
                    Name = consolidatedSoil.Value.Name,
                    Color = consolidatedSoil.Value.Color,
                    Description = soilDescription
                };
                placemarks.Add(consolidatedSoil.Key, placemark);
            }
            return placemarks;
        }

        private static string BuildSoilDescription(SoilDetails soil)
        {
            // Appends up to three sections (comments, soils and test results), each skipped when
            // null or empty and each preceded by a line break. Each entry then gets another break.
            // For example, a single comment "Sandy" yields "\r\n\r\nSandy".
            string soilDescription = string.Empty;

            if (soil.Comments != null && soil.Comments.Count > 0)
            {
                soilDescription += $"\r\n";
                foreach (var comment in soil.Comments)
                {
                    soilDescription += $"\r\n";
                    soilDescription += comment;
                }
            }

            if (soil.Soils != null && soil.Soils.Count > 0)
            {
                soilDescription += $"\r\n";
                foreach (Soil soilSoil in soil.Soils)
                {
                    soilDescription += $"\r\n";
                    soilDescription += $"{soilSoil.SoilDescription.Type}";
                    if (!string.IsNullOrWhiteSpace(soilSoil.SoilDescription.TypeModifier))
                    {
                        soilDescription += $" - {soilSoil.SoilDescription.TypeModifier}";
                    }

                    soilDescription += $"\r\n : Other Soil Details TBD";
                }
            }
            if (soil.SoilTestResults != null && soil.SoilTestResults.Count > 0)
            {
                soilDescription += $"\r\n";
                soilDescription += $"\r\n {" : Zone Soil Test Results:"}";

                foreach (ConsolidatedSoilTestResult test in soil.SoilTestResults)
                {
                    foreach (var (name, value) in test.GetSortedProperties())
                    {
                        soilDescription += $"\r\n {name}: {value}";
                    }
                    // Only the first consolidated test result's properties are written; the loop
                    // exits after it.
                    break;
                }
            }
            return soilDescription;
        }
    }
}
