
/*
 * Fills two inherited lookup tables in the constructor, both keyed by the string Type.ToString()
 * returns for a nutrient type. The first table maps each nutrient to the classifier that turns a
 * measured value into a SoilTestInterpretationCategory. The second maps a smaller set of keys to
 * the thematic range used for grids. Callers must build their lookup keys the same way, from the
 * nutrient type's ToString(), or they will find no entry.
 */
namespace CropRecordsPCL.SoilTestInterpretation;
[SRDISingleton]
public class SoilTestInterpretationModelEldafen: SoilTestInterpretationModel
{
    /// <summary>
    /// Fills both tables in the constructor body. Neither step reads what the other writes, so
    /// their order can be swapped without changing the result.
    /// </summary>
    public SoilTestInterpretationModelEldafen()
    {
        AddSoilTestInterpretationModelForNutrients();
        AddGridThematicRangesForNutrients();
    }

    /// <summary>
    /// Registers one classifier instance per nutrient, seventeen in all, and no key appears twice.
    /// Each classifier keeps no state and only compares the value it is given against fixed cut
    /// points.
    /// </summary>
    private void AddSoilTestInterpretationModelForNutrients()
    {
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_B).ToString(), new SoilTestInterpretationModelForNutrientBEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Ca).ToString() , new SoilTestInterpretationModelForNutrientCaEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_CCE).ToString(), new SoilTestInterpretationModelForNutrientCCEEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Cl) .ToString(), new SoilTestInterpretationModelForNutrientClEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Cu) .ToString(), new SoilTestInterpretationModelForNutrientCuEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Fe)  .ToString(), new SoilTestInterpretationModelForNutrientFeEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_K).ToString(), new SoilTestInterpretationModelForNutrientKEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Mg).ToString() , new SoilTestInterpretationModelForNutrientMgEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Mn).ToString(), new SoilTestInterpretationModelForNutrientMnEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Na) .ToString(), new SoilTestInterpretationModelForNutrientNaEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_N) .ToString(), new SoilTestInterpretationModelForNutrientNEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_OM).ToString(), new SoilTestInterpretationModelForNutrientOMEldafen());
        // The Nutrient_P key is bound to the POlsen classifier, so every P value is judged against
        // the cut points 3, 7, 11 and 15.
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_P)  .ToString(), new SoilTestInterpretationModelForNutrientPOlsenEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_pH)  .ToString(), new SoilTestInterpretationModelForNutrientpHEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Salinity) .ToString(), new SoilTestInterpretationModelForNutrientSalinityEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Zn)  .ToString(), new SoilTestInterpretationModelForNutrientZnEldafen());
        _modelsForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_S)  .ToString(), new SoilTestInterpretationModelForNutrientSEldafen());
        
    }
    
    
    /// <summary>
    /// Registers thematic ranges under eleven keys that cover ten nutrients. Ca, CCE, Cl, Fe, Mg,
    /// Mn and Na get a classifier above but have no entry in this table.
    /// </summary>
    private void AddGridThematicRangesForNutrients()
    {
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_B) .ToString(), GridThematicRangeForNutrientCreatorBEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Cu).ToString(), GridThematicRangeForNutrientCreatorCuEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_K) .ToString() ,GridThematicRangeForNutrientCreatorKEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_N).ToString(),GridThematicRangeForNutrientCreatorNEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_OM).ToString(),GridThematicRangeForNutrientCreatorOMEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_P) .ToString() ,GridThematicRangeForNutrientCreatorPOlsenEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_pH).ToString(),GridThematicRangeForNutrientCreatorpHEldafen.CreateGridThematicRange());
        // The salinity creator adds no bands, so this key maps to an empty range.
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Salinity).ToString(),GridThematicRangeForNutrientCreatorSalinityEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_Zn).ToString(),GridThematicRangeForNutrientCreatorZnEldafen.CreateGridThematicRange());
        // Adds a second Zn entry. Interpolating the Type calls its ToString(), so the key is the
        // plain Zn key with CornAndDryBeans appended. A separate CreateGridThematicRange call
        // gives this key its own range object, so changing one entry does not affect the other.
        _gridThematicRangesForNutrients.Add($"{typeof(CropRecordsPCL.Nutrients.Nutrient_Zn)}CornAndDryBeans",GridThematicRangeForNutrientCreatorZnEldafen.CreateGridThematicRange());
        _gridThematicRangesForNutrients.Add(typeof(CropRecordsPCL.Nutrients.Nutrient_S) .ToString(),GridThematicRangeForNutrientCreatorSEldafen.CreateGridThematicRange());
    }
}
