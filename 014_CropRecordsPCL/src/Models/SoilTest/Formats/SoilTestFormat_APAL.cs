using System.Linq;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// One import layout for this lab's results export. Each header in the constructor is tied to a
/// unit in IsUnitSetValid by position, so the two lists must keep the same order and the same
/// length.
/// </summary>
public class SoilTestFormat_APAL : SoilTestFormat
{
    public SoilTestFormat_APAL() : base()
    {
        ImportType = "APAL";
        // Rows must have exactly as many columns as there are headers below. Because of that, a
        // file that adds or drops a column is refused instead of being read with its columns
        // shifted.
        ExactNumberOfColumns = true;
        ContainsComments = false;
        // The units row comes directly below the header row. IsUnitSetValid reads it as a single
        // line.
        UnitsLineCount = 1;
        // Header order matters here. The unit check in IsUnitSetValid compares the file's units
        // row column by column in this same order.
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
            new SoilTestFormatColumnHeader("MIR - Aus Soil Texture2", SoilTestDBColumn.Texture2_UNK_Class),
            new SoilTestFormatColumnHeader("Nitrate - N (2M KCl)", SoilTestDBColumn.NO3_UNK_ppm),
            new SoilTestFormatColumnHeader("Ammonium - N (2M KCl)", SoilTestDBColumn.NH4_UNK_ppm),
            new SoilTestFormatColumnHeader("Colwell Phosphorus", SoilTestDBColumn.P_Colwell_ppm),
            new SoilTestFormatColumnHeader("PBI + Col P", SoilTestDBColumn.PBI_UNK_Index),
            new SoilTestFormatColumnHeader("KCl Sulfur (S)", SoilTestDBColumn.S_UNK_ppm),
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
            new SoilTestFormatColumnHeader("TDS", SoilTestDBColumn.TDS_UNK_ppm),
            new SoilTestFormatColumnHeader("MIR - Clay", SoilTestDBColumn.Clay_UNK_Percent),
            new SoilTestFormatColumnHeader("MIR - Sand (+20 micron)", SoilTestDBColumn.Sand_UNK_Percent),
            new SoilTestFormatColumnHeader("MIR - Silt (2-20 micron)", SoilTestDBColumn.Silt_UNK_Percent));

    }

    /// <summary>
    /// Accepts the file only when its units row matches the expected list exactly, in both length
    /// and order. This checks that each mapped measure is stored in the unit its database column
    /// assumes.
    /// </summary>
    public override bool IsUnitSetValid(System.Collections.Generic.List<string> fileLines, int dataLineNumber)
    {
        // Holds one entry per column header, in the same order. An empty string means the file has
        // no unit in that cell, which applies to identifiers, dates, texture classes, ratios and
        // indexes. Adding or removing a header without doing the same here makes every file fail.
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
            "%", //Organic Carbon: (Walkley & Black) 
            "", //Texture - MIR analysis
            "", //Texture2 - MIR analysis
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
            "", //Ratio Cations to Acid (Exch. Ac+(Al+H))
            "cmol/kg",   //Exchangeable acidity (0-pH8.0)
            "cmol/kg",   //Exchangeable aluminium (KCl extractable)
            "cmol/kg",   //Exchangeable hydrogen (0-pH8.0)
            "cmol/kg",   //CEC: effective cation exchange capacity
            "%", //Calcium: Base saturation. The recommended range is 40-70%.
            "%",//Magnesium: Base saturation. The recommended range is 10-20%.
            "%",//Potassium: Base saturation. The recommended range is 2-5%.
            "%",//Sodium: Base saturation. The recommended range is less than 6%.
            "%",//Alumiium: Base saturation. The recommended range is less than 10%.
            "%",//Hydrogen: Base saturation. The recommended range is less than 10%.
            "mg/kg", //mg/kg Chloride (KCl extractable)
            "dS/m", //EC 1:5
            "dS/m", //ECe
            "mg/kg", //Boron (CaCl2 extractable)
            "mg/kg", //Iron (DTPA extractable)
            "mg/kg", //Manganese (DTPA extractable)
            "mg/kg", //Copper (DTPA extractable)
            "mg/kg", //Zinc (DTPA extractable)
            "mg/L", //Total Dissolved Solids
            "%", //clay
            "%", //sand (+20 micron)
            "%"  //silt (2-20 micron)
           };

        // The row is split on bare commas, with no handling of quotes, so a quoted unit that
        // contains a comma is split into two cells and the match fails. Trimming removes the
        // spaces padded around each cell, so "mg/kg " still matches "mg/kg".
        var fileUnits = fileLines[dataLineNumber].Split(",".ToCharArray()).Select(p => p.Trim()).ToList();
        // The comparison is case-sensitive and position by position, so "Mg/kg" or a swapped pair
        // of columns rejects the file.
        return ListHelper.AreListsEqual(actualUnits, fileUnits);
    }
}
