/*
 * Serves a fixed, in-memory catalogue of land form types that is built on first use.
 * SetupLandFormTypes fills the static list once with 25 entries in four categories. Each ID ends
 * in a letter shared by its category: T, E, S or D. The public methods look entries up by ID or by
 * exact category name, creating the catalogue first when needed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public static class LandFormType_Manager
    {
        /// <summary>
        /// Null until the first lookup; after that, nothing in this class rebuilds or clears it.
        /// </summary>
        private static List<LandFormType> _LandFormTypes = null;

        private static void SetupLandFormTypes()
        {
            // Repeat calls leave an existing list untouched, so entries are never duplicated.
            if (_LandFormTypes == null)
            {
                _LandFormTypes = new List<LandFormType>();

                // The category strings here must match the names passed by the public helpers
                // below exactly, since lookups compare them with ==.
                _LandFormTypes.Add(new LandFormType("1T", "Topography Based", "Overall flat with lots of topo features.  Eroded knolls.  Well ditched."));
                _LandFormTypes.Add(new LandFormType("2T", "Topography Based", "Overall flat with lots of topo features.  Eroded knolls.  Not ditched so depressions flood out."));
                _LandFormTypes.Add(new LandFormType("3T", "Topography Based", "Overall flat with lots of topo features.  Good soil on knolls.  Well ditched."));
                _LandFormTypes.Add(new LandFormType("4T", "Topography Based", "Overall flat with lots of topo features.  Good soil on knolls.  Not ditched so depressions flood out."));
                _LandFormTypes.Add(new LandFormType("5T", "Topography Based", "Overall flat with minor topo features.  Eroded knolls.  Well Ditched."));
                _LandFormTypes.Add(new LandFormType("6T", "Topography Based", "Overall flat with minor topo features.  Eroded knolls.  Not ditched so depressions flood out."));
                _LandFormTypes.Add(new LandFormType("7T", "Topography Based", "Overall flat with minor topo features.  Good soil on knolls.  Well Ditched."));
                _LandFormTypes.Add(new LandFormType("8T", "Topography Based", "Overall flat with minor topo features.  Good soil on knolls.  Not ditched so depressions flood out."));


                _LandFormTypes.Add(new LandFormType("1E", "Elevation Based", "Long gradually sloping land form with major elevation change well drained"));
                _LandFormTypes.Add(new LandFormType("2E", "Elevation Based", "Long gradually sloping land form with minor elevation change well drained"));
                _LandFormTypes.Add(new LandFormType("3E", "Elevation Based", "Long gradually sloping land form with major elevation change poorly drained"));
                _LandFormTypes.Add(new LandFormType("4E", "Elevation Based", "Long gradually sloping land form with minor elevation change poorly drained"));

                _LandFormTypes.Add(new LandFormType("1S", "Problematic Soils", "Solonetzic"));
                _LandFormTypes.Add(new LandFormType("2S", "Problematic Soils", "Light texture sand with good growth potential"));
                _LandFormTypes.Add(new LandFormType("3S", "Problematic Soils", "Light texture sand with poor water and nutrient holding capacity"));
                _LandFormTypes.Add(new LandFormType("4S", "Problematic Soils", "Heavy clay prone to too much water retention"));
                _LandFormTypes.Add(new LandFormType("5S", "Problematic Soils", "Very high salinity zone 7-10"));
                _LandFormTypes.Add(new LandFormType("6S", "Problematic Soils", "Very high salinity zone 9-10"));
                _LandFormTypes.Add(new LandFormType("7S", "Problematic Soils", "Very high organic peat zone 7-10"));
                _LandFormTypes.Add(new LandFormType("8S", "Problematic Soils", "Very high organic peat zone 9-10"));

                _LandFormTypes.Add(new LandFormType("1D", "Climatic Region", "Very Dry"));
                _LandFormTypes.Add(new LandFormType("2D", "Climatic Region", "Dry"));
                _LandFormTypes.Add(new LandFormType("3D", "Climatic Region", "Moderate"));
                _LandFormTypes.Add(new LandFormType("4D", "Climatic Region", "Wet"));
                _LandFormTypes.Add(new LandFormType("5D", "Climatic Region", "Very Wet"));

            }
        }

        /// <summary>
        /// Returns a new list on each call, so callers may add or remove items without changing the
        /// catalogue, though the LandFormType objects themselves are shared. Matching is exact and
        /// case-sensitive, so an unknown category yields an empty list, never null.
        /// </summary>
        private static List<LandFormType> LandFormTypeByCategory(string category)
        {
            if (_LandFormTypes == null)
            {
                SetupLandFormTypes();
            }
            return _LandFormTypes.Where(lft => lft.Category == category).ToList();
        }

        /// <summary>
        /// Returns the first entry whose ID equals Id exactly, or null when none does. Example:
        /// "3E" gives the Elevation Based entry for major elevation change, poorly drained, while
        /// "3e" or null gives null.
        /// </summary>
        public static LandFormType GetLandFormType(string Id)
        {
            if (_LandFormTypes == null)
            {
                SetupLandFormTypes();
            }
            if (_LandFormTypes.Any(lft => lft.Id == Id))
            {
                return _LandFormTypes.First(lft => lft.Id == Id);
            }
            return null;
        }

        /// <summary>
        /// Gives the eight entries 1T to 8T, in the order they were added.
        /// </summary>
        public static List<LandFormType> TopographyBasedLandFormTypes()
        {
            return LandFormTypeByCategory("Topography Based");
        }

        /// <summary>
        /// Gives the four entries 1E to 4E.
        /// </summary>
        public static List<LandFormType> ElevationBasedLandFormTypes()
        {
            return LandFormTypeByCategory("Elevation Based");
        }

        /// <summary>
        /// Gives the eight entries 1S to 8S.
        /// </summary>
        public static List<LandFormType> ProblematicSoilsLandFormTypes()
        {
            return LandFormTypeByCategory("Problematic Soils");
        }

        /// <summary>
        /// Gives the five entries 1D to 5D.
        /// </summary>
        public static List<LandFormType> ClimaticRegionLandFormTypes()
        {
            return LandFormTypeByCategory("Climatic Region");
        }
    }
}
