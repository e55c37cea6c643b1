/*
 * Describes the APAL5 import layout in the same shape as APAL4 but with a shorter column set. The
 * constructor sets the import type, parsing flags and the ordered header-to-column pairs, and
 * IsUnitSetValid compares the single units row with this layout's expected units. Unlike APAL4, it
 * also sets ExactNumberOfColumns to false. Several header texts shared with APAL4 map to different
 * targets here, so entries cannot be copied between the two classes without checking each one.
 */
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// No fields of its own. It is configured only through base-class members assigned in the
    /// constructor.
    /// </summary>
    public class SoilTestFormat_APAL5 : SoilTestFormat
    {
        public SoilTestFormat_APAL5()
        {
            // This literal is distinct from every other format class's ImportType value.
            ImportType = "APAL5";
            ContainsComments = true;
            // The only format shown that assigns ExactNumberOfColumns; the others keep the
            // base-class default.
            ExactNumberOfColumns = false;
            // One units line, matching the one line that IsUnitSetValid reads.
            UnitsLineCount = 1;

            // Differences from APAL4 to watch when editing: pH CaCl2 (following 4A1) feeds
            // pH_CaCl2_pH here, whereas APAL4 takes that target from pH CaCl2 (Direct). ECEC feeds
            // CEC_UNK_meq, and BSES Phosphorus feeds P_BSES_ppm. Aluminium and Hydrogen are
            // NotImported here, while APAL4 stores them as base saturation. Calcium, Magnesium,
            // Potassium and Sodium each appear only once.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new SoilTestFormatColumnHeader( "Crop", SoilTestDBColumn.Crop ),
                new SoilTestFormatColumnHeader( "Actual Crop", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "SubmissionID", SoilTestDBColumn.SampleID ),
                new SoilTestFormatColumnHeader( "SamplingDate", SoilTestDBColumn.SamplingDate ),
                new SoilTestFormatColumnHeader( "DateReceived", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "BatchID", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Batch Position No.", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "AgentName", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "ClientName", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "SampleName", SoilTestDBColumn.SampleName ),
                new SoilTestFormatColumnHeader( "Barcode", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "SampleDepth", SoilTestDBColumn.SampleDepth ),
                new SoilTestFormatColumnHeader( "Postcode", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Transect GPS Start", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Transect GPS Finish", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "pH 1:5 water", SoilTestDBColumn.pH_1to1Water_pH ),
                new SoilTestFormatColumnHeader( "pH CaCl2 (following 4A1)", SoilTestDBColumn.pH_CaCl2_pH ),
                new SoilTestFormatColumnHeader( "Organic Carbon (W&B)", SoilTestDBColumn.OrganicC_UNK_Percent ),
                new SoilTestFormatColumnHeader( "MIR - Aus Soil Texture", SoilTestDBColumn.Texture_UNK_Class ),
                new SoilTestFormatColumnHeader( "Nitrate - N (2M KCl)", SoilTestDBColumn.NO3_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Ammonium - N (2M KCl)", SoilTestDBColumn.NH4_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Colwell Phosphorus", SoilTestDBColumn.P_Colwell_ppm ),
                new SoilTestFormatColumnHeader( "PBI + Col P", SoilTestDBColumn.PBI_UNK_Index ),
                new SoilTestFormatColumnHeader( "BSES Phosphorus", SoilTestDBColumn.P_BSES_ppm ),
                new SoilTestFormatColumnHeader( "MCP Sulfur (S)", SoilTestDBColumn.S_MCP_ppm ),
                new SoilTestFormatColumnHeader( "Calcium (Ca) - AmmAc", SoilTestDBColumn.Ca_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Magnesium (Mg) - AmmAc", SoilTestDBColumn.Mg_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Potassium (K) - AmmAc", SoilTestDBColumn.K_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Sodium (Na) - AmmAc", SoilTestDBColumn.Na_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Calcium (Ca) - AmmAc2", SoilTestDBColumn.Ca_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Magnesium (Mg) - AmmAc2", SoilTestDBColumn.Mg_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Potassium (K) - AmmAc2", SoilTestDBColumn.K_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Sodium (Na) - AmmAc2", SoilTestDBColumn.Na_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Ca:Mg Ratio", SoilTestDBColumn.CatoMg_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "K:Mg Ratio", SoilTestDBColumn.KtoMg_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "GTRI", SoilTestDBColumn.GTRI_UNK_Index ),
                new SoilTestFormatColumnHeader( "ECR", SoilTestDBColumn.ECR_UNK_Index ),
                new SoilTestFormatColumnHeader( "Exchangeable acidity", SoilTestDBColumn.Acidity_UNK_meq ),
                new SoilTestFormatColumnHeader( "Exchangeable aluminium", SoilTestDBColumn.ExchangeableAl_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Exchangeable hydrogen", SoilTestDBColumn.ExchangeableH_UNK_cmol ),
                new SoilTestFormatColumnHeader( "ECEC", SoilTestDBColumn.CEC_UNK_meq ),
                new SoilTestFormatColumnHeader( "Calcium", SoilTestDBColumn.BaseSatCa_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Magnesium", SoilTestDBColumn.BaseSatMg_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Potassium", SoilTestDBColumn.BaseSatK_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Sodium", SoilTestDBColumn.BaseSatNa_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Aluminium", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Hydrogen", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Chloride", SoilTestDBColumn.Cl_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Salinity EC 1:5", SoilTestDBColumn.EC_UNK_UNK ),
                new SoilTestFormatColumnHeader( "Ece", SoilTestDBColumn.ECe_UNK_meq ),
                new SoilTestFormatColumnHeader( "TDS", SoilTestDBColumn.TDS_UNK_ppm ),
            });
        }

        /// <summary>
        /// Uses the same steps as APAL4's check: trim, drop blanks, compare the non-blank
        /// sequences. Only the expected list differs. An out-of-range dataLineNumber throws from
        /// the List indexer rather than returning false.
        /// </summary>
        public override bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
        {
            // Empty strings mark unitless columns and are discarded before comparing. The
            // non-blank sequence therefore starts pH units, pH units, % (40°C), mg/kg and ends
            // mg/kg, dS/m, dS/m, mg/L.
            var correctUnits = new List<string>()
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
                "",
                "",
                "",
                "pH units",
                "pH units",
                "% (40°C)",
                "",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "cmol/kg",
                "cmol/kg",
                "cmol/kg",
                "cmol/kg",
                "",
                "",
                "",
                "%",
                "cmol/kg",
                "cmol/kg",
                "cmol/kg",
                "cmol/kg",
                "%",
                "%",
                "%",
                "%",
                "%",
                "%",
                "mg/kg",
                "dS/m",
                "dS/m",
                "mg/L",
            };

            // Splits on every comma, drops empty fields, then trims spaces and double quotes. Runs
            // of empty cells or a trailing comma add nothing. For example, pH units,pH units,,"%
            // (40°C)" yields three entries.
            var actualUnits = fileLines[dataLineNumber].Split(",", System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim(' ', '"')).ToList();

            // Normalises the expected list the same way and removes its blanks, so it can be
            // compared with actualUnits, from which unquoted empty cells were already dropped.
            var trimmedCorrectUnits = correctUnits.Select(p => p.Trim(' ', '"')).Where(x => !string.IsNullOrEmpty(x)).ToList();

            // True only when ListHelper.AreListsEqual accepts the two normalised lists.
            return ListHelper.AreListsEqual(trimmedCorrectUnits, actualUnits);
        }
    }
}
