using System.Linq;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// This layout starts with client and sample name and omits the submission ID and sampling date.
/// Its columns come in a different order from the other two layouts, for 43 columns in total.
/// </summary>
public class SoilTestFormat_APAL3 : SoilTestFormat
{
    public SoilTestFormat_APAL3() : base()
    {
        // Both latitude and longitude columns are NotImported. Only name, depth and the measures
        // are stored from this layout.
        ImportType = "APAL3";
        ExactNumberOfColumns = true;
        ContainsComments = false;
        UnitsLineCount = 1;
        // The base-saturation columns here run potassium, calcium, magnesium, sodium, hydrogen,
        // aluminium. That order differs from the other layouts, and the unit list below has to
        // follow it.
        SetColumnHeaders(
                new SoilTestFormatColumnHeader("ClientName", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("SampleName", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Date", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("SampleDepth", SoilTestDBColumn.SampleDepth),
                new SoilTestFormatColumnHeader("Transect GPS Start Lat", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Transect GPS Start Lng", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("pH 1:5 water", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("pH CaCl2 (following 4A1)", SoilTestDBColumn.pH_CaCl2_pH),
                new SoilTestFormatColumnHeader("Salinity EC 1:5", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Potassium (K) - AmmAc", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("Calcium (Ca) - AmmAc", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Magnesium (Mg) - AmmAc", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Sodium (Na) - AmmAc", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("Copper (Cu)", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("Zinc (Zn)", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Manganese (Mn)", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Iron (Fe)", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Nitrate - N (2M KCl)", SoilTestDBColumn.NO3_UNK_ppm),
                new SoilTestFormatColumnHeader("Ammonium - N (2M KCl)", SoilTestDBColumn.NH4_UNK_ppm),
                new SoilTestFormatColumnHeader("Organic Carbon (W&B)", SoilTestDBColumn.OrganicC_UNK_Percent),
                new SoilTestFormatColumnHeader("Colwell Phosphorus", SoilTestDBColumn.P_Colwell_ppm),
                new SoilTestFormatColumnHeader("PBI + Col P", SoilTestDBColumn.PBI_UNK_Index), // PBI + Col P
                new SoilTestFormatColumnHeader("KCl Sulfur (S)", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("Exchangeable acidity", SoilTestDBColumn.Acidity_UNK_meq),
                new SoilTestFormatColumnHeader("Exchangeable aluminium", SoilTestDBColumn.ExchangeableAl_UNK_cmol),
                new SoilTestFormatColumnHeader("Exchangeable hydrogen", SoilTestDBColumn.ExchangeableH_UNK_cmol),
                new SoilTestFormatColumnHeader("Potassium (K) - AmmAc2", SoilTestDBColumn.K_UNK_cmol),
                new SoilTestFormatColumnHeader("Calcium (Ca) - AmmAc2", SoilTestDBColumn.Ca_UNK_cmol),
                new SoilTestFormatColumnHeader("Magnesium (Mg) - AmmAc2", SoilTestDBColumn.Mg_UNK_cmol),
                new SoilTestFormatColumnHeader("Sodium (Na) - AmmAc2", SoilTestDBColumn.Na_UNK_cmol),
                new SoilTestFormatColumnHeader("ECEC", SoilTestDBColumn.CEC_UNK_meq), //ECEC
                new SoilTestFormatColumnHeader("Potassium", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("Calcium", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("Magnesium", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("Sodium", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("Hydrogen", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("Aluminium", SoilTestDBColumn.BaseSatAl_UNK_Percent),
                new SoilTestFormatColumnHeader("Ca:Mg Ratio", SoilTestDBColumn.CatoMg_UNK_Ratio), //Ca:Mg  ratio
                new SoilTestFormatColumnHeader("MIR - Clay", SoilTestDBColumn.Clay_MIR_Percent),
                new SoilTestFormatColumnHeader("MIR - Sand (+20 micron)", SoilTestDBColumn.Sand_UNK_Percent), //Sand
                new SoilTestFormatColumnHeader("MIR - Silt (2-20 micron)", SoilTestDBColumn.Silt_UNK_Percent), //Silt

                new SoilTestFormatColumnHeader("MIR - Aus Soil Texture", SoilTestDBColumn.Texture_UNK_Class),
                new SoilTestFormatColumnHeader("DGT-P", SoilTestDBColumn.NotImported));
    }

    /// <summary>
    /// Two variants of the units row are accepted. They differ in the degree sign in the organic
    /// carbon unit and in the micro sign in the DGT-P unit.
    /// </summary>
    public override bool IsUnitSetValid(System.Collections.Generic.List<string> fileLines, int dataLineNumber)
    {
        var actualUnits = new System.Collections.Generic.List<string>()
        {
            "",
            "",
            "",
            "",
            "",
            "",
            "pH units", //pH 1:5 water
            "pH units", //pH CaCl2 (following 4A1)
            "dS/m", //EC aka "Ece" – the EC(e) is the electrical conductivity of a saturated soil-extract
            "mg/kg", //Potassium (K) - AmmAc
            "mg/kg", //Calcium (Ca) - AmmAc
            "mg/kg", //Magnesium (Mg) - AmmAc
            "mg/kg", //Sodium (Na) - AmmAc
            "mg/kg", //Copper (Cu)
            "mg/kg", //Zinc (Zn)
            "mg/kg", //Manganese (Mn)
            "mg/kg", //Iron (Fe)
            "mg/kg", //NO3N kg/ha - Nitrate - N (2M KCl)
            "mg/kg", //NH4N kg/ha - Ammonium - N (2M KCl)
            "% (40\uFFFDC)", //OC % - Organic Carbon: (Walkley & Black)
                        //OC % Lab results (40°C) : The Walkley & Black test is a lab test that underestimates very high OC% soils (30-40%) and costs on average $90-100. Sample processed at 40°C rather than 105°C (traditional procedure).

            "mg/kg", //Colwell Phosphorus
            "", //kg / ha Phosphorus Buffer Index: Relative indication of the soils ability to hold phosphorus (high PBI = soils that can hold high amounts of phosphorus with low risk of leaching, low PBI = soils that quickly reach plant available phosphorus thresholds after additions). P Buffer Index also combines Colwell P to provide a P buffer index value based on the Colwell index.
            "mg/kg", //KCl S kg/ha - KCl Sulfur (S)
            "cmol/kg", //Exchangeable acidity (0-pH8.0)
            "cmol/kg", //Exchangeable aluminium (KCl extractable)
            "cmol/kg", //Exchangeable hydrogen (0-pH8.0)
            "cmol/kg", //Exchangeable K - Potassium (K) - AmmAc
            "cmol/kg", //Exchangeable Ca - Calcium (Ca) - AmmAc
            "cmol/kg", //Exchangeable Mg - Magnesium (Mg) - AmmAc
            "cmol/kg", //Exchangeable Na - Sodium (Na) - AmmAc
            "cmol/kg", //CEC: ECEC - effective cation exchange capacity - Ca+Mg+K+Na+EA
            "%", //Potassium - Base saturation. The recommended range is 2% to 5% (with the caveat that, under extensive cropping, higher K may be beneficial).
            "%", //Calcium - Base saturation. The recommended range is 40% to 70%.
            "%", //Magnesium - Base saturation. The recommended range is 10% to 20%.
            "%", //Sodium - Base saturation. The recommended range is less than 6%.
            "%", //Hydrogen - Base saturation. The recommended range is less than 10%.
            "%", //Aluminium - Base saturation. The recommended range is less than 10%.
            "", //Ca:Mg  ratio
            "%", //Clay
            "%", //sand
            "%", //silt
            "", //Texture
            "\uFFFDg/L" //DGT-P
        };
        // Each cell is trimmed and compared exactly. A garbled sign therefore has to appear as
        // exactly one replacement character for the first list to match.
        var fileUnits = fileLines[dataLineNumber].Split(",".ToCharArray()).Select(p => p.Trim()).ToList();

        // The first match returns true, and the correctly encoded variant is not checked.
        if (ListHelper.AreListsEqual(actualUnits, fileUnits))
        {
            return true;
        }

        // This is the correctly encoded variant, with a real degree sign and micro sign. It keeps
        // the same 43 positions as the list above, and the two lists differ only in organic carbon
        // and DGT-P.
        var actualUnits1 = new System.Collections.Generic.List<string>()
        {
            "","","","","","","pH units","pH units","dS/m","mg/kg","mg/kg","mg/kg","mg/kg","mg/kg","mg/kg","mg/kg","mg/kg","mg/kg","mg/kg","% (40°C)",
            "mg/kg","",
            "mg/kg","cmol/kg","cmol/kg","cmol/kg","cmol/kg","cmol/kg","cmol/kg","cmol/kg","cmol/kg","%","%","%","%","%","%",
            "","%","%","%","","μg/L" //DGT-P
        };

        // A file whose units match neither encoding is rejected.
        return ListHelper.AreListsEqual(actualUnits1, fileUnits);
    }
}
