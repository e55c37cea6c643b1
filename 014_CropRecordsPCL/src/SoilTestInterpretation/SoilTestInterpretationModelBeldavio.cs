/*
 * Registers the category models and grid color scales for one interpretation scheme in the
 * inherited _modelsForNutrients and _gridThematicRangesForNutrients collections. Each entry is
 * keyed by the nutrient class's full type name. Both collections are filled once in the
 * constructor, so later lookups see a fixed set. Zn has a second entry whose key has
 * "CornAndDryBeans" appended, so a caller picks the crop-specific thresholds by building that key.
 * Nutrient_P is served by the P Olsen model and scale.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

[SRDISingleton]
public class SoilTestInterpretationModelBeldavio : SoilTestInterpretationModel
{
    /// <summary>
    /// The order of the two calls does not matter: each fills its own collection and neither reads
    /// the other.
    /// </summary>
    public SoilTestInterpretationModelBeldavio()
    {
        AddSoilTestInterpretationModelForNutrients();

        AddGridThematicRangesForNutrients();
    }

    /// <summary>
    /// Registers eighteen entries: seventeen nutrient types plus the Zn corn and dry bean variant.
    /// Each key appears once.
    /// </summary>
    void AddSoilTestInterpretationModelForNutrients()
    {
        // Type.ToString yields the namespace-qualified name, so this key is
        // "CropRecordsPCL.Nutrients.Nutrient_B". A lookup must use that same full name, not the
        // short class name.
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_B).ToString(), new SoilTestInterpretationModelForNutrientBBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Ca).ToString(), new SoilTestInterpretationModelForNutrientCaBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_CCE).ToString(), new SoilTestInterpretationModelForNutrientCCEBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Cl).ToString(), new SoilTestInterpretationModelForNutrientClBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Cu).ToString(), new SoilTestInterpretationModelForNutrientCuBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Fe).ToString(), new SoilTestInterpretationModelForNutrientFeBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_K).ToString(), new SoilTestInterpretationModelForNutrientKBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Mg).ToString(), new SoilTestInterpretationModelForNutrientMgBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Mn).ToString(), new SoilTestInterpretationModelForNutrientMnBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Na).ToString(), new SoilTestInterpretationModelForNutrientNaBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_N).ToString(), new SoilTestInterpretationModelForNutrientNBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_OM).ToString(), new SoilTestInterpretationModelForNutrientOMBeldavio());
        // Nutrient_P is keyed to the Olsen P model; no other P model is registered here.
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_P).ToString(), new SoilTestInterpretationModelForNutrientPOlsenBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_pH).ToString(), new SoilTestInterpretationModelForNutrientpHBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Salinity).ToString(), new SoilTestInterpretationModelForNutrientSalinityBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Zn).ToString(), new SoilTestInterpretationModelForNutrientZnBeldavio());
        // Interpolating the type gives "CropRecordsPCL.Nutrients.Nutrient_ZnCornAndDryBeans", a
        // key distinct from plain Zn, so both Zn models can be held side by side.
        _modelsForNutrients.Add($"{typeof(CropRecordsPCL.Nutrients.Nutrient_Zn)}CornAndDryBeans", new SoilTestInterpretationModelForNutrientZnForCornAndDryBeansBeldavio());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_S).ToString(), new SoilTestInterpretationModelForNutrientSBeldavio());
    }

    /// <summary>
    /// Grid scales are registered for eleven keys: B, Cu, K, N, OM, P, pH, Salinity, Zn, the Zn
    /// corn and dry bean variant, and S. Ca, CCE, Cl, Fe, Mg, Mn and Na have a category model but
    /// no scale here.
    /// </summary>
    void AddGridThematicRangesForNutrients()
    {
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_B).ToString(), GridThematicRangeForNutrientCreatorBBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Cu).ToString(), GridThematicRangeForNutrientCreatorCuBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_K).ToString(), GridThematicRangeForNutrientCreatorKBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_N).ToString(), GridThematicRangeForNutrientCreatorNBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_OM).ToString(), GridThematicRangeForNutrientCreatorOMBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_P).ToString(), GridThematicRangeForNutrientCreatorPOlsenBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_pH).ToString(), GridThematicRangeForNutrientCreatorpHBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Salinity).ToString(), GridThematicRangeForNutrientCreatorSalinityBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Zn).ToString(), GridThematicRangeForNutrientCreatorZnBeldavio.CreateGridThematicRange());
        // This uses the same suffixed key as the model registration, so one key finds both the
        // crop-specific model and its scale.
        _gridThematicRangesForNutrients.Add($"{typeof(CropRecordsPCL.Nutrients.Nutrient_Zn)}CornAndDryBeans", GridThematicRangeForNutrientCreatorZnForCornAndDryBeansBeldavio.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_S).ToString(), GridThematicRangeForNutrientCreatorSBeldavio.CreateGridThematicRange());
    }
}
