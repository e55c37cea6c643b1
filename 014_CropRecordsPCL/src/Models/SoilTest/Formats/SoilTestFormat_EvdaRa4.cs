/*
 * Builds the EvdaRa4 layout the same way as EvdaRa3. A parameterless constructor sets ImportType
 * and passes one SoilTestFormatColumnHeader array to the inherited SetColumnHeaders, and the class
 * adds no other members or state. The array holds 77 headings: 64 go to named SoilTestDBColumn
 * members and 13 go to NotImported. Those 13 are the same headings EvdaRa3 leaves out: the two
 * identifiers at the start and the ratings, crop, yield goal and recommendations at the end. Each
 * class spells out every entry itself, so editing one list never changes the other.
 */
using System;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Column layout for the lab export type "EvdaRa4". Compared with EvdaRa3 it adds
    /// "Mehlich Phosphorus" after P-Olsen, "Mo" after Al, and "Mg H3A" between Fe H3A and Al H3A.
    /// It also replaces the water-extracted nitrate and ammoniacal columns with KCl-extracted ones.
    /// Because of these extra columns, the positions of all later headings shift relative to Ag3,
    /// so the two lists cannot share one definition.
    /// </summary>
    public class SoilTestFormat_EvdaRa4 : SoilTestFormat
    {
        /// <summary>
        /// Has no parameters and no branches, so every instance receives the identical 77-entry
        /// layout. Each construction allocates a new array and 77 new SoilTestFormatColumnHeader
        /// objects. Code that creates formats repeatedly therefore pays that cost every time
        /// instead of sharing one table. Nothing in this class alters the layout once the
        /// constructor returns.
        /// </summary>
        public SoilTestFormat_EvdaRa4()
        {
            // Labels the layout "EvdaRa4" through the inherited ImportType. The value is a literal
            // independent of the class name. It is assigned before SetColumnHeaders is called, so
            // anything that call reads from ImportType already sees this value.
            ImportType = "EvdaRa4";
            // The three insertions shift positions in steps. Headings 1 to 18 keep their places,
            // and "Mehlich Phosphorus" takes 19, so "K" through "Al" move up by one ("K" becomes
            // 20th). "Mo" at 27 moves "Cu" through "Fe H3A" up by two ("Cu" goes from 26th to
            // 28th). "Mg H3A" at 59 moves "Al H3A" and everything after it up by three, so the
            // list ends with "Zinc Recommendation" at 77 instead of 74. "KCl Nitrate" and "KCl
            // Ammoniacal" sit at 42 and 43, two places after the 40 and 41 their H2O counterparts
            // hold in EvdaRa3. P_Mehlich3_ppm, Mo_UNK_ppm, Mg_H3A_ppm, NO3_KCl_ppm and NH4_KCl_ppm
            // are filled here but never by EvdaRa3.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new SoilTestFormatColumnHeader("Grower ID", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Field ID", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zone ID/Grid", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Crop Stage", SoilTestDBColumn.CropStage),
                new SoilTestFormatColumnHeader("Layer ID", SoilTestDBColumn.LayerID),
                new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleID),
                new SoilTestFormatColumnHeader("Test Package", SoilTestDBColumn.TestPackage),
                new SoilTestFormatColumnHeader("Sample depth", SoilTestDBColumn.SampleDepth),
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
                new SoilTestFormatColumnHeader("K", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("Ca", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Mg", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Zn", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Mn", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Fe", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Al", SoilTestDBColumn.Al_UNK_ppm),
                new SoilTestFormatColumnHeader("Mo", SoilTestDBColumn.Mo_UNK_ppm),
                new SoilTestFormatColumnHeader("Cu", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("B", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("S", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("S lbs", SoilTestDBColumn.S_UNK_lbs),
                new SoilTestFormatColumnHeader("Na", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("Cl", SoilTestDBColumn.Cl_UNK_ppm),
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
                new SoilTestFormatColumnHeader("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("%Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("Population", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("N Rating", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("P Rating", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("K Rating", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Intended Crop", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Yield Goal", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Nitrogen Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sulfur Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Phosphorus Recomendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Potassium Recommendation", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zinc Recommendation", SoilTestDBColumn.NotImported)
            });
        }
    }
}
