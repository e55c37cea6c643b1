/*
 * Sets up the Nutrient Advantage soil test import. The constructor names the import type and turns
 * off ExactNumberOfColumns. It registers PreProcess as the PreProcessInput delegate and pairs each
 * expected header with a SoilTestDBColumn. The header texts carry their units, such as mg/kg,
 * cmol(+)/kg or %. PreProcess hands the raw lines to NutrientAdvantageCSVLoader and returns the
 * lines it produces, or an empty list for very short input.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.SoilTest.Formats.NutrientAdvantage;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Represents Nutrient Advantage xls soil test file
    /// </summary>
    public class SoilTestFormat_NutrientAdvantage : SoilTestFormat
    {
        public SoilTestFormat_NutrientAdvantage()
        {
            ImportType = "Nutrient Advantage";
            // Set to false explicitly here, whereas SoilTestFormat_NutriScan leaves this member at
            // whatever the base class gives it.
            ExactNumberOfColumns = false;
            // Stores the instance method PreProcess below as a delegate. The actual line
            // conversion is left to NutrientAdvantageCSVLoader.
            PreProcessInput = PreProcess;

            // Calcium, potassium, magnesium, sodium and aluminium each appear under several
            // headers that differ only in unit or extraction. For example, Calcium (Amm-acet.)
            // cmol(+)/kg, Calcium (Amm-acet.) % and Calcium mg/kg go to Ca_UNK_cmol,
            // BaseSatCa_UNK_Percent and Ca_UNK_ppm respectively. Each variant has its own column.
            // Unlike the NutriScan list, no entry here is paired with NotImported.
            SetColumnHeaders(new[]
            {
                new SoilTestFormatColumnHeader("Sample Name", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Sampling Date", SoilTestDBColumn.SamplingDate),
                new SoilTestFormatColumnHeader("Sample Depth", SoilTestDBColumn.SampleDepth),
                new SoilTestFormatColumnHeader("pH (1:5 Water)", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("pH (1:5 CaCl2)", SoilTestDBColumn.pH_CaCl2_pH),
                new SoilTestFormatColumnHeader("Electrical Conductivity (1:5 water) dS/m", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Chloride mg/kg", SoilTestDBColumn.Cl_UNK_ppm),
                new SoilTestFormatColumnHeader("Nitrate Nitrogen mg/kg", SoilTestDBColumn.NO3_UNK_ppm),
                new SoilTestFormatColumnHeader("Ammonium Nitrogen mg/kg", SoilTestDBColumn.NH4_UNK_ppm),
                new SoilTestFormatColumnHeader("Phosphorus (Colwell) mg/kg", SoilTestDBColumn.P_Colwell_ppm),
                new SoilTestFormatColumnHeader("Phosphorus (Olsen) mg/kg", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("Phosphorus Buffer Index (PBI-Col)", SoilTestDBColumn.PBI_UNK_Index),
                new SoilTestFormatColumnHeader("Available Potassium mg/kg", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("Calcium (Amm-acet.) cmol(+)/kg", SoilTestDBColumn.Ca_UNK_cmol),
                new SoilTestFormatColumnHeader("Potassium (Amm-acet.) cmol(+)/kg", SoilTestDBColumn.K_UNK_cmol),
                new SoilTestFormatColumnHeader("Magnesium (Amm-acet.) cmol(+)/kg", SoilTestDBColumn.Mg_UNK_cmol),
                new SoilTestFormatColumnHeader("Calcium (Amm-acet.) %", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("Potassium (Amm-acet.) %", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("Magnesium (Amm-acet.) %", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("Sodium (Amm-acet.) cmol(+)/kg", SoilTestDBColumn.Na_UNK_cmol),
                new SoilTestFormatColumnHeader("Calcium/Magnesium Ratio", SoilTestDBColumn.CatoMg_UNK_Ratio),
                new SoilTestFormatColumnHeader("Aluminium (KCl) mg/kg", SoilTestDBColumn.Al_UNK_ppm),
                new SoilTestFormatColumnHeader("Aluminium (KCl) %", SoilTestDBColumn.BaseSatAl_UNK_Percent),
                new SoilTestFormatColumnHeader("Cation Exch. Cap. cmol(+)/kg", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("Sodium % of Cations (ESP) %", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("Copper (DTPA) mg/kg", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("Iron (DTPA) mg/kg", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Manganese (DTPA) mg/kg", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Zinc (DTPA) mg/kg", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Boron (Hot CaCl2) mg/kg", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("Organic Carbon (W&B) %", SoilTestDBColumn.OrganicC_UNK_Percent),
                new SoilTestFormatColumnHeader("Soil Texture", SoilTestDBColumn.Texture_UNK_Class),
                new SoilTestFormatColumnHeader("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("% Silt %", SoilTestDBColumn.Silt_UNK_Percent),
                new SoilTestFormatColumnHeader("% Clay %", SoilTestDBColumn.Clay_UNK_Percent),
                new SoilTestFormatColumnHeader("% Sand %", SoilTestDBColumn.Sand_UNK_Percent),
                new SoilTestFormatColumnHeader("Gravel (2mm) %", SoilTestDBColumn.Gravel_UNK_Percent),
                new SoilTestFormatColumnHeader("Calcium mg/kg", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Magnesium mg/kg", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Sodium mg/kg", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("Aluminium Saturation %", SoilTestDBColumn.AlSaturation_UNK_Percent__Duplicate),
                new SoilTestFormatColumnHeader("Sulphur (KCl40) mg/kg", SoilTestDBColumn.S_KCL_ppm),
                new SoilTestFormatColumnHeader("Sulphur (MCP) mg/kg", SoilTestDBColumn.S_MCP_ppm),
                new SoilTestFormatColumnHeader("Carbonate %", SoilTestDBColumn.CaCO3_UNK_Percent),
                new SoilTestFormatColumnHeader("Aluminium (KCl) cmol(+)/kg", SoilTestDBColumn.Al_UNK_cmol),
                new SoilTestFormatColumnHeader("Phosphorus Environmental Risk Index", SoilTestDBColumn.PEnvRisk_UNK_Index),
                new SoilTestFormatColumnHeader("Grass Tetany Risk Index", SoilTestDBColumn.GTRI_UNK_Index__2),
                new SoilTestFormatColumnHeader("Phosphorus (BSES) mg/kg", SoilTestDBColumn.P_BSES_ppm),
                new SoilTestFormatColumnHeader("Silicon (BSES) mg/kg", SoilTestDBColumn.Si_BSES_ppm)
            });
        }

        /// <summary>
        /// The count check is strict: three or more lines are passed to the loader, while zero, one
        /// or two lines return an empty list without any conversion. A null list throws at the
        /// Count check.
        /// </summary>
        private List<string> PreProcess(List<string> importFileLines)
        {
            var newCsvLines = new List<string>();

            var loader = new NutrientAdvantageCSVLoader();
            if (importFileLines.Count > 2)
            {
                // The empty list created above is replaced by whatever the loader returns for the
                // full set of input lines.
                newCsvLines = loader.NutrientAdvantageCSVLines(importFileLines);
            }

            return newCsvLines;
        }
    }
}
