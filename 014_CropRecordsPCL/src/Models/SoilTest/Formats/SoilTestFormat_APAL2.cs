using System.Linq;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// This layout has one texture column and no MIR clay, sand or silt columns. That leaves 55
/// columns, against 59 in the first layout.
/// </summary>
public class SoilTestFormat_APAL2 : SoilTestFormat
{
    public SoilTestFormat_APAL2() : base()
    {
        // The import type name sets this layout apart from the others. The headers alone do not,
        // because they overlap heavily with them.
        ImportType = "APAL2";
        ExactNumberOfColumns = true;
        ContainsComments = false;
        UnitsLineCount = 1;
        // Sulfur here comes from "MCP Sulfur (S)" rather than "KCl Sulfur (S)". It maps to the
        // same S_UNK_ppm column, so results from both extractions end up in one field.
        SetColumnHeaders(
            new SoilTestFormatColumnHeader("Crop", SoilTestDBColumn.Crop),
            new SoilTestFormatColumnHeader("Actual Crop", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("SubmissionID", SoilTestDBColumn.SampleID),
            new SoilTestFormatColumnHeader("SamplingDate", SoilTestDBColumn.SamplingDate),
            new SoilTestFormatColumnHeader("DateReceived", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("BatchID", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Batch Position No.", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("AgentName", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("ClientName", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("SampleName", SoilTestDBColumn.SampleName),
            new SoilTestFormatColumnHeader("Barcode", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("SampleDepth", SoilTestDBColumn.SampleDepth),
            new SoilTestFormatColumnHeader("Postcode", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Transect GPS Start", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("Transect GPS Finish", SoilTestDBColumn.NotImported),
            new SoilTestFormatColumnHeader("pH 1:5 water", SoilTestDBColumn.pH_1to1Water_pH),
            new SoilTestFormatColumnHeader("pH CaCl2 (following 4A1)", SoilTestDBColumn.pH_CaCl2_pH),
            new SoilTestFormatColumnHeader("Organic Carbon (W&B)", SoilTestDBColumn.OrganicC_UNK_Percent),
            new SoilTestFormatColumnHeader("MIR - Aus Soil Texture", SoilTestDBColumn.Texture_UNK_Class),
            new SoilTestFormatColumnHeader("Nitrate - N (2M KCl)", SoilTestDBColumn.NO3_UNK_ppm),
            new SoilTestFormatColumnHeader("Ammonium - N (2M KCl)", SoilTestDBColumn.NH4_UNK_ppm),
            new SoilTestFormatColumnHeader("Colwell Phosphorus", SoilTestDBColumn.P_Colwell_ppm),
            new SoilTestFormatColumnHeader("PBI + Col P", SoilTestDBColumn.PBI_UNK_Index),
            new SoilTestFormatColumnHeader("MCP Sulfur (S)", SoilTestDBColumn.S_UNK_ppm),
            new SoilTestFormatColumnHeader("Calcium (Ca) - AmmAc", SoilTestDBColumn.Ca_UNK_ppm),
            new SoilTestFormatColumnHeader("Magnesium (Mg) - AmmAc", SoilTestDBColumn.Mg_UNK_ppm),
            new SoilTestFormatColumnHeader("Potassium (K) - AmmAc", SoilTestDBColumn.K_UNK_ppm),
            new SoilTestFormatColumnHeader("Sodium (Na) - AmmAc", SoilTestDBColumn.Na_UNK_ppm),
            new SoilTestFormatColumnHeader("Calcium (Ca) - AmmAc2", SoilTestDBColumn.Ca_UNK_cmol),
            new SoilTestFormatColumnHeader("Magnesium (Mg) - AmmAc2", SoilTestDBColumn.Mg_UNK_cmol),
            new SoilTestFormatColumnHeader("Potassium (K) - AmmAc2", SoilTestDBColumn.K_UNK_cmol),
            new SoilTestFormatColumnHeader("Sodium (Na) - AmmAc2", SoilTestDBColumn.Na_UNK_cmol),
            new SoilTestFormatColumnHeader("Ca:Mg Ratio", SoilTestDBColumn.CatoMg_UNK_Ratio),
            new SoilTestFormatColumnHeader("K:Mg Ratio", SoilTestDBColumn.KtoMg_UNK_Ratio),
            new SoilTestFormatColumnHeader("GTRI", SoilTestDBColumn.GTRI_UNK_Index),
            new SoilTestFormatColumnHeader("ECR", SoilTestDBColumn.ECR_UNK_Index),
            new SoilTestFormatColumnHeader("Exchangeable acidity", SoilTestDBColumn.Acidity_UNK_meq),
            new SoilTestFormatColumnHeader("Exchangeable aluminium", SoilTestDBColumn.ExchangeableAl_UNK_cmol),
            new SoilTestFormatColumnHeader("Exchangeable hydrogen", SoilTestDBColumn.ExchangeableH_UNK_cmol),
            new SoilTestFormatColumnHeader("ECEC", SoilTestDBColumn.CEC_UNK_meq),
            new SoilTestFormatColumnHeader("Calcium", SoilTestDBColumn.BaseSatCa_UNK_Percent),
            new SoilTestFormatColumnHeader("Magnesium", SoilTestDBColumn.BaseSatMg_UNK_Percent),
            new SoilTestFormatColumnHeader("Potassium", SoilTestDBColumn.BaseSatK_UNK_Percent),
            new SoilTestFormatColumnHeader("Sodium", SoilTestDBColumn.BaseSatNa_UNK_Percent),
            new SoilTestFormatColumnHeader("Aluminium", SoilTestDBColumn.BaseSatAl_UNK_Percent),
            new SoilTestFormatColumnHeader("Hydrogen", SoilTestDBColumn.BaseSatH_UNK_Percent),
            new SoilTestFormatColumnHeader("Chloride", SoilTestDBColumn.Cl_UNK_ppm),
            new SoilTestFormatColumnHeader("Salinity EC 1:5", SoilTestDBColumn.EC_UNK_UNK),
            new SoilTestFormatColumnHeader("Ece", SoilTestDBColumn.ECe_UNK_meq),
            new SoilTestFormatColumnHeader("Boron", SoilTestDBColumn.B_UNK_ppm),
            new SoilTestFormatColumnHeader("Iron (Fe)", SoilTestDBColumn.Fe_UNK_ppm),
            new SoilTestFormatColumnHeader("Manganese (Mn)", SoilTestDBColumn.Mn_UNK_ppm),
            new SoilTestFormatColumnHeader("Copper (Cu)", SoilTestDBColumn.Cu_UNK_ppm),
            new SoilTestFormatColumnHeader("Zinc (Zn)", SoilTestDBColumn.Zn_UNK_ppm),
            new SoilTestFormatColumnHeader("TDS", SoilTestDBColumn.TDS_UNK_ppm));
    }

    /// <summary>
    /// Two units rows are accepted. Both must match the 55 headers by position. The first match
    /// returns straight away, and the second list is tried only when the first one fails.
    /// </summary>
    public override bool IsUnitSetValid(System.Collections.Generic.List<string> fileLines, int dataLineNumber)
    {
        // In this version organic carbon is reported as "% (40°C)", and ECR carries "%". A units
        // row from the first layout, where these are "%" and empty, fails here even if the column
        // count matched.
        var actualUnits = new System.Collections.Generic.List<string>()
        {
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "", //Postcode
            "",
            "",
            "pH units", //pH 1:5 water
            "pH units", //pH CaCl2 (following 4A1)
            "% (40°C)", //Organic Carbon: (Walkley & Black) 
            "", //Texture - MIR analysis
            "mg/kg", //Nitrate - N (2M KCl)
            "mg/kg", //Ammonium - N (2M KCl)
            "mg/kg", //Colwell Phosphorus
            "", //PBI + Col P
            "mg/kg", //Sulphur S (MCP Extractable)
            "mg/kg", //Calcium - AmmAc
            "mg/kg", //Magnesium - AmmAc
            "mg/kg", //Potassium - AmmAc
            "mg/kg", //Sodium - AmmAc
            "cmol/kg", //Calcium - AmmAc
            "cmol/kg", //Magnesium - AmmAc
            "cmol/kg", //Potassium - AmmAc
            "cmol/kg", //Sodium - AmmAc
            "", //Ca:Mg  ratio
            "", //Scaled % K:Mg ratio
            "", //Ground truth ratio index
            "%", //ECR
            "cmol/kg",   //Exchangeable acidity (0-pH8.0)
            "cmol/kg",   //Exchangeable aluminium (KCl extractable)
            "cmol/kg",   //Exchangeable hydrogen (0-pH8.0)
            "cmol/kg",   //CEC: Ca+Mg+K+Na+EA
            "%", //Calcium: Base saturation. The recommended range is 40-70%.
            "%",//Magnesium: Base saturation. The recommended range is 10-20%.
            "%",//Potassium: Base saturation. The recommended range is 2-5%.
            "%",//Sodium: Base saturation. The recommended range is less than 6%.
            "%",//Aluminium: Base saturation. The recommended range is less than 10%.
            "%",//Hydrogen: Base saturation. The recommended range is less than 10%.
            "mg/kg", //mg/kg Chloride (KCl extractable)
            "dS/m", //EC 1:5
            "dS/m", //ECe
            "mg/kg", //Boron (CaCl2 extractable)
            "mg/kg", //Iron (DTPA extractable)
            "mg/kg", //Manganese (DTPA extractable)
            "mg/kg", //Copper (DTPA extractable)
            "mg/kg", //Zinc (DTPA extractable)
            "mg/L" //Total Dissolved Solids
        };
        // Splitting is on bare commas with cells trimmed, so padded cells still match. A unit
        // containing a comma would shift every cell after it.
        var fileUnits = fileLines[dataLineNumber].Split(",".ToCharArray()).Select(p => p.Trim()).ToList();

        // An exact match on the first list is enough. The second list is not checked then.
        if (ListHelper.AreListsEqual(actualUnits, fileUnits))
        {
            return true;
        }

        // This fallback list gives every column the same unit as the list above, so it accepts the
        // same units rows. Any change to the expected units has to be made in both lists, or files
        // will be accepted or rejected by only one of them.
        var actualUnits1 = new System.Collections.Generic.List<string>()
        {
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "", //Postcode
                "",
                "",
                "pH units", //pH 1:5 water
                "pH units", //pH CaCl2 (following 4A1)
                "% (40°C)", //Organic Carbon: (Walkley & Black) 
                "",
                "mg/kg", //Nitrate - N (2M KCl)
                "mg/kg", //Ammonium - N (2M KCl)
                "mg/kg", //Colwell Phosphorus
                "", //PBI + Col P
                "mg/kg", //Sulphur S (MCP Extractable)
                "mg/kg", //Calcium - AmmAc
                "mg/kg", //Magnesium - AmmAc
                "mg/kg", //Potassium - AmmAc
                "mg/kg", //Sodium - AmmAc
                "cmol/kg", //Calcium - AmmAc
                "cmol/kg", //Magnesium - AmmAc
                "cmol/kg", //Potassium - AmmAc
                "cmol/kg", //Sodium - AmmAc
                "", //Ca:Mg  ratio
                "", //Scaled % K:Mg ratio
                "", //Ground truth ratio index
                "%", //ECR
                "cmol/kg",   //Exchangeable acidity (0-pH8.0)
                "cmol/kg",   //Exchangeable aluminium (KCl extractable)
                "cmol/kg",   //Exchangeable hydrogen (0-pH8.0)
                "cmol/kg",   //CEC: active cation exchange capacity
                "%",  //Calcium: Base saturation. The recommended range is 40-70%.
                "%",//Magnesium: Base saturation. The recommended range is 10-20%.
                "%",//Potassium: Base saturation. The recommended range is 2-5%.
                "%",//Sodium: Base saturation. The recommended range is less than 6%.
                "%",//Aluminium: Base saturation. The recommended range is less than 10%.
                "%",//Hydrogen: Base saturation. The recommended range is less than 10%.
                "mg/kg", //mg/kg Chloride (KCl extractable)
                "dS/m", //EC 1:5
                "dS/m", //ECe
                "mg/kg", //Boron (CaCl2 extractable)
                "mg/kg", //Iron (DTPA extractable)
                "mg/kg", //Manganese (DTPA extractable)
                "mg/kg", //Copper (DTPA extractable)
                "mg/kg", //Zinc (DTPA extractable)
                "mg/L"  //Total Dissolved Solids
        };

        // A units row that matches neither list is rejected.
        return ListHelper.AreListsEqual(actualUnits1, fileUnits);
    }
}
