/*
 * Maps a nutrient's soil test value to an interpretation category, and supplies a grid thematic
 * range, from two dictionaries that code in the same assembly fills. Both lookups build the same
 * key: the full runtime type name of the nutrient, with a suffix added for zinc when the crop name
 * indicates corn or dry beans. A missing key yields Unknown or null instead of an exception.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using System.Linq;

namespace CropRecordsPCL.SoilTestInterpretation
{
  public abstract class SoilTestInterpretationModel
  {
    /// <summary>
    /// Keyed by nutrient type name, plus "CornAndDryBeans" for the zinc variant; each value
    /// converts a numeric test value into a category.
    /// </summary>
    internal Dictionary<string, SoilTestInterpretationModelForNutrient> _modelsForNutrients = new Dictionary<string, SoilTestInterpretationModelForNutrient>();
    internal Dictionary<string, GridThematicRange> _gridThematicRangesForNutrients = new Dictionary<string, GridThematicRange>();


    public SoilTestInterpretationCategory GetSoilTestInterpretationCategory<TNutrient>(TNutrient nutrient, double nutrientValue, string cropName)  where TNutrient : Nutrient
    {
            // Uses the runtime type, not TNutrient, and compares full names, so only an object
            // whose exact type is Nutrient_Zn gets the zinc suffix. For example, zinc with crop
            // "Sweet Corn" looks up the zinc key plus "CornAndDryBeans".
            var nutrientKey = nutrient.GetType().ToString();
            if (nutrientKey == typeof(Nutrient_Zn).ToString() && CropIsCornOrDryBeans(cropName))
                nutrientKey += "CornAndDryBeans";
            if (!_modelsForNutrients.ContainsKey(nutrientKey))
                return SoilTestInterpretationCategory.Unknown;
            return _modelsForNutrients[nutrientKey].GetSoilTestInterpretationCategory(nutrientValue);
    }

        public GridThematicRange GetSoilTestInterpretationGridThematicRange<TNutrient>(TNutrient nutrient, string cropName) where TNutrient : Nutrient
    {
            var nutrientKey = nutrient.GetType().ToString();
            if (nutrientKey == typeof(Nutrient_Zn).ToString() && CropIsCornOrDryBeans(cropName))
                nutrientKey += "CornAndDryBeans";
            if (!_gridThematicRangesForNutrients.ContainsKey(nutrientKey))
                return null;
            return _gridThematicRangesForNutrients[nutrientKey];
    }

        /// <summary>
        /// Case-insensitive substring checks, so "Popcorn" or "DryBeans" also count; cropName must
        /// not be null because ToLower is called on it.
        /// </summary>
        private bool CropIsCornOrDryBeans(string cropName)
        {
            if (cropName.ToLower().Contains("corn"))
                return true;
            if (cropName.ToLower().Contains("dry beans"))
                return true;
            if (cropName.ToLower().Contains("drybeans"))
                return true;
            return false;
        }
    }

  /// <summary>
  /// Per-nutrient strategy that turns a test value into a category; it is stored in the model's
  /// dictionary and called by the outer lookup.
  /// </summary>
  public abstract class SoilTestInterpretationModelForNutrient
  {
    public abstract SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue);
  }
}
