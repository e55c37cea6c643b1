/*
 * Declares a third layout of the same family, built like the two EvdaRa formats: the constructor
 * sets ImportType, registers one header array with SetColumnHeaders, and the class holds nothing
 * else. Its 94 headings carry lab-method suffixes. A block of "(M3)" readings goes mostly to
 * Mehlich3 members. It is followed by "(AA)", "(DTPA)" and "(H2O)" readings, most of which fill
 * the same members that bare "K", "Zn" or "Cl" fill in EvdaRa3 and EvdaRa4. It also fills
 * SamplingDate, KtoMg_UNK_Ratio and Crop, which the other two never fill, and it has no "Crop
 * Stage" heading. Of the 94 entries, 74 are mapped and 20 are NotImported.
 */
using System;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Derives directly from SoilTestFormat rather than from either EvdaRa class, so none of its 94
    /// entries is inherited. The long run it shares with EvdaRa4, from "Salts 1" through "Fe &amp;
    /// Al Factor", is a separate copy written out here. A change to one copy does not reach the
    /// other.
    /// </summary>
    public class SoilTestFormat_EvdaRa5 : SoilTestFormat
    {
        /// <summary>
        /// Parameterless like the other layouts, so each call allocates a new 94-entry array.
        /// Sample identity comes from three headings: "Zone ID/Grid" goes to SampleName, "Layer ID"
        /// to LayerID and "Sample ID" to SampleID. "Subsoil Sample ID" and "Subsoil depth" are
        /// listed but mapped to NotImported, so only the primary sample's ID and depth reach
        /// SampleID and SampleDepth. "Date Tested" is the only heading mapped to SamplingDate.
        /// </summary>
        public SoilTestFormat_EvdaRa5()
        {
            ImportType = "EvdaRa4";
            // "K (AA)" fills K_UNK_ppm, as bare "K" does in the other layouts, but it sits 38th
            // here against 19th in EvdaRa3 and 20th in EvdaRa4. Thirty-seven headings precede it:
            // 14 identity and date headings, ten readings from "OM" to "P-Olsen", "Mehlich
            // Phosphorus" and the 12-entry "(M3)" block. Only one of the three crop headings is
            // imported. "Intended Crop 1" (5th) and "Intended Crop 2" (8th) map to NotImported,
            // while the trailing "Intended Crop" (88th) maps to Crop. "K:Mg (AA)" at 78 sits
            // between "Fe & Al Factor" and "%K", so the base-saturation block starts at 79.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new SoilTestFormatColumnHeader("Grower Name", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Field Name", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zone ID/Grid", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Layer ID", SoilTestDBColumn.LayerID),
                new SoilTestFormatColumnHeader("Intended Crop 1", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Yield Goal 1", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleID),
                new SoilTestFormatColumnHeader("Intended Crop 2", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Yield Goal 2", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Subsoil Sample ID", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Test Package", SoilTestDBColumn.TestPackage),
                new SoilTestFormatColumnHeader("Sample depth", SoilTestDBColumn.SampleDepth),
                new SoilTestFormatColumnHeader("Subsoil depth", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Date Tested", SoilTestDBColumn.SamplingDate),
                new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("N1", SoilTestDBColumn.NO3_UNK_lbs),
                new SoilTestFormatColumnHeader("N2", SoilTestDBColumn.NO3_UNK_lbs__Subsoil),
                new SoilTestFormatColumnHeader("Total N", SoilTestDBColumn.TotalN_UNK_ppm),
                new SoilTestFormatColumnHeader("N1(ppm)", SoilTestDBColumn.NO3_UNK_ppm),
                new SoilTestFormatColumnHeader("N2(ppm)", SoilTestDBColumn.NO3_UNK_ppm__6to24in),
                new SoilTestFormatColumnHeader("VAST", SoilTestDBColumn.VAST_UNK_ppm),
                new SoilTestFormatColumnHeader("SLAN", SoilTestDBColumn.SLAN_UNK_lbs),
                new SoilTestFormatColumnHeader("P-Bray", SoilTestDBColumn.P_Bray1_ppm),
                new SoilTestFormatColumnHeader("P-Olsen", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("Mehlich Phosphorus", SoilTestDBColumn.P_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("K (M3)", SoilTestDBColumn.K_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Ca (M3)", SoilTestDBColumn.Ca_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Mg (M3)", SoilTestDBColumn.Mg_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Zn (M3)", SoilTestDBColumn.Zn_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Mn (M3)", SoilTestDBColumn.Mn_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Fe (M3)", SoilTestDBColumn.Fe_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Al (M3)", SoilTestDBColumn.Al_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("Cu (M3)", SoilTestDBColumn.Cu_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("B (M3)", SoilTestDBColumn.B_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("S (M3)", SoilTestDBColumn.S_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("S lbs (M3)", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Na (M3)", SoilTestDBColumn.Na_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("K (AA)", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("Ca (AA)", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Mg (AA)", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Zn (DTPA)", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Mn (DTPA)", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Fe (DTPA)", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Cu (DTPA)", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("B (DTPA)", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("S (AA)", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("S lbs", SoilTestDBColumn.S_UNK_lbs),
                new SoilTestFormatColumnHeader("Na (AA)", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("Cl (H2O)", SoilTestDBColumn.Cl_UNK_ppm),
                new SoilTestFormatColumnHeader("Salts 1", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Salts 2", SoilTestDBColumn.EC_UNK_UNK__Subsoil),
                new SoilTestFormatColumnHeader("Excess Lime", SoilTestDBColumn.ExcessLime_UNK_Rating),
                new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("Sub pH", SoilTestDBColumn.pH_1to1Water_pH__Subsoil),
                new SoilTestFormatColumnHeader("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("HT3", SoilTestDBColumn.CO2_Solvita_ppm),
                new SoilTestFormatColumnHeader("KCl Nitrate", SoilTestDBColumn.NO3_KCl_ppm),
                new SoilTestFormatColumnHeader("KCl Ammoniacal", SoilTestDBColumn.NH4_KCl_ppm),
                new SoilTestFormatColumnHeader("C:N Ratio", SoilTestDBColumn.CtoN_UNK_Ratio),
                new SoilTestFormatColumnHeader("Organic N-WEON", SoilTestDBColumn.OrganicN_WEON_ppm),
                new SoilTestFormatColumnHeader("Inorganic N", SoilTestDBColumn.InorganicN_UNK_ppm),
                new SoilTestFormatColumnHeader("Mac WEON", SoilTestDBColumn.MacWEON_UNK_ppm),
                new SoilTestFormatColumnHeader("WEOC", SoilTestDBColumn.C_WEOC_ppm),
                new SoilTestFormatColumnHeader("Total Est N-Release", SoilTestDBColumn.EstNRelease_UNK_UNK),
                new SoilTestFormatColumnHeader("Total P H3A", SoilTestDBColumn.TotalP_H3A_ppm),
                new SoilTestFormatColumnHeader("Inorganic P H3A", SoilTestDBColumn.InorganicP_H3A_ppm),
                new SoilTestFormatColumnHeader("Organic P H3A", SoilTestDBColumn.OrganicP_H3A_ppm),
                new SoilTestFormatColumnHeader("Available P2O5", SoilTestDBColumn.AvailableP2O5_UNK_lbs),
                new SoilTestFormatColumnHeader("P-Sat", SoilTestDBColumn.PSaturation_UNK_Percent),
                new SoilTestFormatColumnHeader("K H3A", SoilTestDBColumn.K_H3A_ppm),
                new SoilTestFormatColumnHeader("Ca H3A", SoilTestDBColumn.Ca_H3A_ppm),
                new SoilTestFormatColumnHeader("Ca-Sat", SoilTestDBColumn.Ca_UNK_Percent),
                new SoilTestFormatColumnHeader("Fe H3A", SoilTestDBColumn.Fe_H3A_ppm),
                new SoilTestFormatColumnHeader("Mg H3A", SoilTestDBColumn.Mg_H3A_ppm),
                new SoilTestFormatColumnHeader("Al H3A", SoilTestDBColumn.Al_H3A_ppm),
                new SoilTestFormatColumnHeader("Fe & Al Factor", SoilTestDBColumn.FeAlFactor_UNK_Index),
                new SoilTestFormatColumnHeader("K:Mg (AA)", SoilTestDBColumn.KtoMg_UNK_Ratio),
                new SoilTestFormatColumnHeader("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("%Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("Population", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("N Rating", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("P Rating", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("K Rating", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Intended Crop", SoilTestDBColumn.Crop),
                new SoilTestFormatColumnHeader("Yield Goal", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Nitrogen Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sulfur Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Phosphorus Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Potassium Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zinc Recommendation", SoilTestDBColumn.NotImported)
            });
        }
    }
}
