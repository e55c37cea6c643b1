/*
 * Collects soil test nutrient readings by field area and finds the reading for an area and
 * nutrient with the latest import date. Each Add call registers the field area and the nutrient
 * name once, in their own distinct lists, and always appends a new measured record. Repeated
 * readings for the same area and nutrient therefore pile up rather than replace one another.
 * GetMostRecentNutrient filters those records and sorts them by import date.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models
{
    public class SoilTestSummary
    {
        /// <summary>
        /// Distinct nutrient names seen so far, matched by exact, case-sensitive string comparison.
        /// </summary>
        private readonly List<SoilTestSummary_Nutrient> nutrients = new List<SoilTestSummary_Nutrient>();
        private readonly List<SoilTestSummary_SoilTestFieldArea> soilTestFieldAreas = new List<SoilTestSummary_SoilTestFieldArea>();
        /// <summary>
        /// Every reading added, duplicates included; this is the only list GetMostRecentNutrient
        /// searches.
        /// </summary>
        private readonly List<SoilTestSummary_Nutrient_Measured> nutrientsMeasured = new List<SoilTestSummary_Nutrient_Measured>();

        public IEnumerable<SoilTestSummary_Nutrient> Nutrients
        {
            get { return nutrients; }
        }
        public IEnumerable<SoilTestSummary_SoilTestFieldArea> SoilTestFieldAreas
        {
            get { return soilTestFieldAreas; }
        }

        /// <summary>
        /// Returns null when nothing matches. When dates tie, the reading added first wins, because
        /// OrderByDescending keeps the original order of equal keys.
        /// </summary>
        public SoilTestSummary_Nutrient_Measured GetMostRecentNutrient(Guid soilTestFieldAreaID, string nutrientName)
        {
            return nutrientsMeasured.Where(t => t.NutrientName == nutrientName && t.SoilTestFieldAreaID == soilTestFieldAreaID)
                                    .OrderByDescending(t => t.ImportDate)
                                    .FirstOrDefault();
        }

        /// <summary>
        /// Drops the reading unless the value text passes the helper's positive decimal test. A
        /// rejected value adds nothing, not even the area or the nutrient name.
        /// </summary>
        internal void AddIfIsPositiveDecimal(Guid soilTestFieldAreaID, string nutrientName, string nutrientValue, DateTime importDate, string sampleDepth)
        {
            if (Helper.ConvertNumbers.IsPositiveDecimal(nutrientValue))
            {
                Add(soilTestFieldAreaID, nutrientName, nutrientValue, importDate, sampleDepth);
            }
        }

        /// <summary>
        /// Stores the value text with no numeric check.
        /// </summary>
        internal void AddString(Guid soilTestFieldAreaID, string nutrientName, string nutrientValue, DateTime importDate, string sampleDepth)
        {
            Add(soilTestFieldAreaID, nutrientName, nutrientValue, importDate, sampleDepth);
        }

        internal void Add(Guid soilTestFieldAreaID, string nutrientName, string nutrientValue, DateTime importDate, string sampleDepth)
        {
            // Linear search by ID. A new area is stored with only its ID set, so its name stays
            // empty.
            var soilTestFieldArea = soilTestFieldAreas.FirstOrDefault(t => t.SoilTestFieldAreaID == soilTestFieldAreaID);

            if (soilTestFieldArea == null)
            {
                soilTestFieldArea = new SoilTestSummary_SoilTestFieldArea()
                {
                    SoilTestFieldAreaID = soilTestFieldAreaID,
                };

                soilTestFieldAreas.Add(soilTestFieldArea);
            }

            // Only the name is kept here; the value, depth and date go into the measured record
            // below.
            var nutrient = nutrients.FirstOrDefault(t => t.NutrientName == nutrientName);

            if (nutrient == null)
            {
                nutrient = new SoilTestSummary_Nutrient()
                {
                    NutrientName = nutrientName,
                };

                nutrients.Add(nutrient);
            }

            var item = new SoilTestSummary_Nutrient_Measured()
            {
                NutrientName = nutrientName,
                NutrientValue = nutrientValue,
                ImportDate = importDate,
                SoilTestFieldAreaID = soilTestFieldAreaID,
                SampleDepth = sampleDepth
            };

            nutrientsMeasured.Add(item);
        }
    }

    public class SoilTestSummary_Nutrient
    {
        public string NutrientName { get; set; } = "";
    }

    public class SoilTestSummary_Nutrient_Measured
    {
        public DateTime? ImportDate { get; set; }
        public string NutrientName { get; set; } = "";

        public Guid SoilTestFieldAreaID { get; set; } = Guid.Empty;
        public string NutrientValue { get; set; } = "";
        public string SampleDepth { get; set; } = "";
    }

    public class SoilTestSummary_SoilTestFieldArea
    {
        public Guid SoilTestFieldAreaID { get; set; } = Guid.Empty;
        public string SoilTestFieldAreaName { get; set; } = "";
    }
}
