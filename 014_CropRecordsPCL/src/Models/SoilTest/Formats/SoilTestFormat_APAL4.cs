/*
 * Describes one soil-test import layout through configuration plus a single check. The constructor
 * sets the import type name, a few parsing flags and an ordered array that pairs each expected
 * header text with a database column, or with NotImported where the column has no database target.
 * IsUnitSetValid then checks the single units row of an incoming file against the units this
 * layout expects. Nothing in the code ties the header array to the units array: the check never
 * looks at headers and compares only the sequence of non-blank unit strings, so either list can be
 * edited without the other noticing.
 */
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Declares no fields of its own. Everything it configures goes into base-class members
    /// assigned in the constructor.
    /// </summary>
    public class SoilTestFormat_APAL4 : SoilTestFormat
    {
        /// <summary>
        /// All configuration happens here from constants, so a new instance needs no further setup
        /// calls and no argument can vary the layout.
        /// </summary>
        public SoilTestFormat_APAL4()
        {
            // Each format class in this folder assigns its own distinct literal here: APAL4,
            // APAL5, CSBP and EFarmingSolutions.
            ImportType = "APAL4";
            // Set to true here and in APAL5. CSBP and EFarmingSolutions leave it at the base-class
            // default.
            ContainsComments = true;
            // One units line is declared, which agrees with IsUnitSetValid below reading exactly
            // one line, fileLines[dataLineNumber].
            UnitsLineCount = 1;

            // Each entry pairs header text with a target column. Some texts repeat: Calcium,
            // Magnesium, Potassium and Sodium each appear first mapped to NotImported and later
            // mapped to a BaseSat*_UNK_Percent column. Nitric K appears twice, both times as
            // NotImported, and PBI + Col P maps to PBI_UNK_Index both times. An entry can
            // therefore be told apart from its namesake only by its place in the array, so
            // inserting, removing or reordering entries has to keep the duplicates in their
            // relative order.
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
                new SoilTestFormatColumnHeader( "pH CaCl2 (following 4A1)", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "pH CaCl2 (Direct)", SoilTestDBColumn.pH_CaCl2_pH ),
                new SoilTestFormatColumnHeader( "Organic Carbon (W&B)", SoilTestDBColumn.OrganicC_UNK_Percent ),
                new SoilTestFormatColumnHeader( "MIR - Aus Soil Texture", SoilTestDBColumn.Texture_UNK_Class ),
                new SoilTestFormatColumnHeader( "MIR - Aus Soil Texture2", SoilTestDBColumn.Texture2_UNK_Class ),
                new SoilTestFormatColumnHeader( "MIR - Sand (+20 micron)", SoilTestDBColumn.Sand_UNK_Percent ),
                new SoilTestFormatColumnHeader( "MIR - Silt (2-20 micron)", SoilTestDBColumn.Silt_UNK_Percent ),
                new SoilTestFormatColumnHeader( "MIR - Clay", SoilTestDBColumn.Clay_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Salinity EC 1:5", SoilTestDBColumn.EC_UNK_UNK ),
                new SoilTestFormatColumnHeader( "Ece", SoilTestDBColumn.ECe_UNK_meq ),
                new SoilTestFormatColumnHeader( "Nitrate - N (2M KCl)", SoilTestDBColumn.NO3_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Ammonium - N (2M KCl)", SoilTestDBColumn.NH4_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Colwell Phosphorus", SoilTestDBColumn.P_Colwell_ppm ),
                new SoilTestFormatColumnHeader( "Olsen Phosphorus", SoilTestDBColumn.P_Olsen_ppm ),
                new SoilTestFormatColumnHeader( "PBI + Col P", SoilTestDBColumn.PBI_UNK_Index ),
                new SoilTestFormatColumnHeader( "DGT-P", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "BSES Phosphorus", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Colwell Potassium", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "KCl Sulfur (S)", SoilTestDBColumn.S_KCL_ppm ),
                new SoilTestFormatColumnHeader( "MCP Sulfur (S)", SoilTestDBColumn.S_MCP_ppm ),
                new SoilTestFormatColumnHeader( "Calcium (Ca) - AmmAc", SoilTestDBColumn.Ca_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Magnesium (Mg) - AmmAc", SoilTestDBColumn.Mg_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Potassium (K) - AmmAc", SoilTestDBColumn.K_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Sodium (Na) - AmmAc", SoilTestDBColumn.Na_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Calcium (Ca) - AmmAc2", SoilTestDBColumn.Ca_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Magnesium (Mg) - AmmAc2", SoilTestDBColumn.Mg_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Potassium (K) - AmmAc2", SoilTestDBColumn.K_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Sodium (Na) - AmmAc2", SoilTestDBColumn.Na_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Exchangeable aluminium", SoilTestDBColumn.ExchangeableAl_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Exchangeable hydrogen", SoilTestDBColumn.ExchangeableH_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Exchangeable acidity", SoilTestDBColumn.Acidity_UNK_meq ),
                new SoilTestFormatColumnHeader( "ECEC", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Calcium", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Magnesium", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Potassium", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Sodium", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Aluminium", SoilTestDBColumn.BaseSatAl_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Hydrogen", SoilTestDBColumn.BaseSatH_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Ca:Mg Ratio", SoilTestDBColumn.CatoMg_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "K:Mg Ratio", SoilTestDBColumn.KtoMg_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "GTRI", SoilTestDBColumn.GTRI_UNK_Index ),
                new SoilTestFormatColumnHeader( "ECR", SoilTestDBColumn.ECR_UNK_Index ),
                new SoilTestFormatColumnHeader( "Boron", SoilTestDBColumn.B_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Iron (Fe)", SoilTestDBColumn.Fe_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Manganese (Mn)", SoilTestDBColumn.Mn_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Copper (Cu)", SoilTestDBColumn.Cu_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Zinc (Zn)", SoilTestDBColumn.Zn_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Chloride", SoilTestDBColumn.Cl_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Nitric K", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Nitric K", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "BSES Silicon", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Calcium Chloride Silicon", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Zinc (HCl extr)", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Gravimetric moisture (as received)", SoilTestDBColumn.Moisture_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Oxalate ext. Molybdenum", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Acid extr. Cobalt", SoilTestDBColumn.Co_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Slaking 1 minute", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Slaking 1 hour", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Dispersion at 1 hour", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Dispersion at 20 hours", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Dispersion after rework", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "CEC", SoilTestDBColumn.CEC_UNK_meq ),
                new SoilTestFormatColumnHeader( "Calcium", SoilTestDBColumn.BaseSatCa_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Magnesium", SoilTestDBColumn.BaseSatMg_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Potassium", SoilTestDBColumn.BaseSatK_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Sodium", SoilTestDBColumn.BaseSatNa_UNK_Percent ),
                new SoilTestFormatColumnHeader( "PBI Unadjusted", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "PBI + Col P", SoilTestDBColumn.PBI_UNK_Index ),
                new SoilTestFormatColumnHeader( "CEC2", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Labile Carbon (PPOC)", SoilTestDBColumn.NotImported ),
            });
        }

        /// <summary>
        /// Returns whatever ListHelper.AreListsEqual says about the expected non-blank units and
        /// those found on the units row. The row is read straight from the list, so dataLineNumber
        /// must be a valid zero-based index and the line must be non-null. Otherwise the List
        /// indexer or Split throws instead of the method returning false.
        /// </summary>
        public override bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
        {
            // Expected unit text in column order, with empty strings where a column has no unit.
            // The empty strings only help a reader keep track of positions, because they are
            // filtered out before comparing. Adding or removing an empty entry therefore never
            // changes the result, and only the order of the non-blank units matters.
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
                "",
                "pH units",
                "pH units",
                "pH units",
                "% (40°C)",
                "",
                "",
                "%",
                "%",
                "%",
                "dS/m",
                "dS/m",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "",
                "μg/L",
                "mg/kg",
                "mg/kg",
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
                "",
                "",
                "",
                "%",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "cmol/kg",
                "mg/kg",
                "mg/kg",
                "mg/kg",
                "% of wet wt",
                "mg/kg",
                "mg/kg",
                "",
                "",
                "",
                "",
                "",
                "cmol/kg",
                "%",
                "%",
                "%",
                "%",
                "",
                "",
                "cmol/kg",
                "g/kg dry wt",
            };

            // Splits the units line on every comma, drops the empty fields, then trims spaces and
            // double quotes from each field. Empty fields are dropped before trimming, so a cell
            // holding only quotes or spaces survives as an empty string and matches no expected
            // unit. Commas inside quotes split the field like any other comma. Example: ,,pH
            // units,"% (40°C)", yields [pH units, % (40°C)].
            var actualUnits = fileLines[dataLineNumber].Split(",", System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim(' ', '"')).ToList();

            // Normalises the expected units with the same trim and then removes the blanks,
            // leaving pH units, pH units, pH units, % (40°C), %, and so on, in listed order.
            // Trimming before the emptiness test means an entry made only of spaces or quotes
            // would also be discarded.
            var trimmedCorrectUnits = correctUnits.Select(p => p.Trim(' ', '"')).Where(x => !string.IsNullOrEmpty(x)).ToList();

            // Because blanks were removed from both lists, a unit moved into a neighbouring
            // column, but kept in the same sequence, produces identical inputs here and gives the
            // same result.
            return ListHelper.AreListsEqual(trimmedCorrectUnits, actualUnits);
        }
    }
}
