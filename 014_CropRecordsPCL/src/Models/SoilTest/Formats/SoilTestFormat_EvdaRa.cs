/*
 * Describes two EvdaRa spreadsheet layouts as SoilTestFormat subclasses whose constructors do all
 * the work. Each constructor sets ImportType and then passes SetColumnHeaders an array that pairs
 * a heading's text with the SoilTestDBColumn that receives that column's values. Neither class
 * adds fields or overrides anything; those two settings are all they supply. The two heading lists
 * run in the same order, so they can be compared entry by entry, and the second repeats the first
 * and extends it. Headings paired with NotImported still appear in the lists, so every column of
 * each layout is named.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Column layout for result spreadsheets from EvdaRa. Zone ID/Grid becomes the sample
    /// name, while the separate Sample ID heading fills its own SampleID field. Nitrate is read
    /// twice, as pounds (N1, N2) and as ppm (N1(ppm), N2(ppm)), with the second depth of each going
    /// to its own subsoil or 6 to 24 inch field. Salts 2 and Sub pH likewise go to their subsoil
    /// fields. The population and rating columns at the end are recognised but not imported.
    /// </summary>
    public class SoilTestFormat_EvdaRa : SoilTestFormat {
        /// <summary>
        /// Takes no arguments and needs no later setup: once it returns, the instance holds both
        /// its import key and its full heading map. The mappings are fixed in code, so supporting a
        /// renamed or added lab heading means editing this list, and usually the matching list in
        /// SoilTestFormat_EvdaRa2 as well.
        /// </summary>
        public SoilTestFormat_EvdaRa() {
            // This ImportType value is shared with SoilTestFormat_EvdaRa2, so the two layouts
            // cannot be told apart by this key alone. Code that looks a format up by ImportType
            // will match either one.
            ImportType = "EvdaRa";
            // Crop Stage, Layer ID, Test Package and Sample depth each keep their own field, while
            // Grower ID and Field ID are dropped. Some analytes are read by more than one method
            // into distinct fields: K, Ca, Fe and Al appear both plain and as H3A, and H2O Nitrate
            // goes to NO3_H2O_ppm apart from N1(ppm). Calcium percent is split between Ca-Sat
            // (Ca_UNK_Percent) and %Ca (BaseSatCa_UNK_Percent). Targets such as P_Bray1_ppm or
            // EstNRelease_UNK_UNK are also used by the Midwest format, so values from different
            // labs end up in the same fields.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new("Grower ID", SoilTestDBColumn.NotImported),
                new("Field ID", SoilTestDBColumn.NotImported),
                new("Zone ID/Grid", SoilTestDBColumn.SampleName),
                new("Crop Stage", SoilTestDBColumn.CropStage),
                new("Layer ID", SoilTestDBColumn.LayerID),
                new("Sample ID", SoilTestDBColumn.SampleID),
                new("Test Package", SoilTestDBColumn.TestPackage),
                new("Sample depth", SoilTestDBColumn.SampleDepth),
                new("OM", SoilTestDBColumn.OM_UNK_Percent),
                new("N1", SoilTestDBColumn.NO3_UNK_lbs),
                new("N2", SoilTestDBColumn.NO3_UNK_lbs__Subsoil),
                new("Total N", SoilTestDBColumn.TotalN_UNK_ppm),
                new("N1(ppm)", SoilTestDBColumn.NO3_UNK_ppm),
                new("N2(ppm)", SoilTestDBColumn.NO3_UNK_ppm__6to24in),
                new("VAST", SoilTestDBColumn.VAST_UNK_ppm),
                new("SLAN", SoilTestDBColumn.SLAN_UNK_lbs),
                new("P-Bray", SoilTestDBColumn.P_Bray1_ppm),
                new("P-Olsen", SoilTestDBColumn.P_Olsen_ppm),
                new("K", SoilTestDBColumn.K_UNK_ppm),
                new("Ca", SoilTestDBColumn.Ca_UNK_ppm),
                new("Mg", SoilTestDBColumn.Mg_UNK_ppm),
                new("Zn", SoilTestDBColumn.Zn_UNK_ppm),
                new("Mn", SoilTestDBColumn.Mn_UNK_ppm),
                new("Fe", SoilTestDBColumn.Fe_UNK_ppm),
                new("Al", SoilTestDBColumn.Al_UNK_ppm),
                new("Cu", SoilTestDBColumn.Cu_UNK_ppm),
                new("S", SoilTestDBColumn.S_UNK_ppm),
                new("Na", SoilTestDBColumn.Na_UNK_ppm),
                new("Cl", SoilTestDBColumn.Cl_UNK_ppm),
                new("Salts 1", SoilTestDBColumn.EC_UNK_UNK),
                new("Salts 2", SoilTestDBColumn.EC_UNK_UNK__Subsoil),
                new("Excess Lime", SoilTestDBColumn.ExcessLime_UNK_Rating),
                new("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new("Sub pH", SoilTestDBColumn.pH_1to1Water_pH__Subsoil),
                new("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
                new("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new("Solvita", SoilTestDBColumn.CO2_Solvita_ppm),
                new("H2O Nitrate", SoilTestDBColumn.NO3_H2O_ppm),
                new("H2O Ammoniacal", SoilTestDBColumn.NH4_H2O_ppm),
                new("C:N Ratio", SoilTestDBColumn.CtoN_UNK_Ratio),
                new("Organic N-WEON", SoilTestDBColumn.OrganicN_WEON_ppm),
                new("Inorganic N", SoilTestDBColumn.InorganicN_UNK_ppm),
                new("Mac WEON", SoilTestDBColumn.MacWEON_UNK_ppm),
                new("WEOC", SoilTestDBColumn.C_WEOC_ppm),
                new("Total Est N-Release",SoilTestDBColumn.EstNRelease_UNK_UNK),
                new("Total P H3A", SoilTestDBColumn.TotalP_H3A_ppm),
                new("Inorganic P H3A", SoilTestDBColumn.InorganicP_H3A_ppm),
                new("Organic P H3A", SoilTestDBColumn.OrganicP_H3A_ppm),
                new("Available P2O5", SoilTestDBColumn.AvailableP2O5_UNK_lbs),
                new("P-Sat", SoilTestDBColumn.PSaturation_UNK_Percent),
                new("K H3A", SoilTestDBColumn.K_H3A_ppm),
                new("Ca H3A", SoilTestDBColumn.Ca_H3A_ppm),
                new("Ca-Sat", SoilTestDBColumn.Ca_UNK_Percent),
                new("Fe H3A", SoilTestDBColumn.Fe_H3A_ppm),
                new("Al H3A", SoilTestDBColumn.Al_H3A_ppm),
                new("Fe & Al Factor", SoilTestDBColumn.FeAlFactor_UNK_Index),
                new("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new("%Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new("Population", SoilTestDBColumn.NotImported),
                new("N Rating", SoilTestDBColumn.NotImported),
                new("P Rating", SoilTestDBColumn.NotImported),
                new("K Rating", SoilTestDBColumn.NotImported)
            });

        }
    } //End of Class

    /// <summary>
    /// A second EvdaRa layout. It has the same first 65 headings as SoilTestFormat_EvdaRa
    /// except that "Solvita" is headed "HT3". It then adds crop, yield goal and nutrient
    /// recommendation columns, none of which are imported. A change to a shared heading or field
    /// generally has to be made in both classes.
    /// </summary>
    public class SoilTestFormat_EvdaRa2 : SoilTestFormat
    {
        /// <summary>
        /// Builds the longer EvdaRa layout, which has 72 headings: the first layout's 65 plus seven
        /// at the end. Apart from the heading text of the Solvita column, every shared entry points
        /// at the same SoilTestDBColumn as in SoilTestFormat_EvdaRa, so a record imported through
        /// either class fills the same fields.
        /// </summary>
        public SoilTestFormat_EvdaRa2()
        {
            // This is the same ImportType as the first EvdaRa layout; the two differ only in
            // their column headings.
            ImportType = "EvdaRa";
            // HT3 keeps the CO2_Solvita_ppm target that the first layout gives its Solvita
            // heading, so that reading lands in one field whichever layout is imported. The seven
            // trailing crop, yield goal and recommendation headings are NotImported, as are
            // Population and the three rating headings before them. The extra columns therefore
            // add nothing to the stored data, and nothing after %H carries a value into a record.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new("Grower ID", SoilTestDBColumn.NotImported),
                new("Field ID", SoilTestDBColumn.NotImported),
                new("Zone ID/Grid", SoilTestDBColumn.SampleName),
                new("Crop Stage", SoilTestDBColumn.CropStage),
                new("Layer ID", SoilTestDBColumn.LayerID),
                new("Sample ID", SoilTestDBColumn.SampleID),
                new("Test Package", SoilTestDBColumn.TestPackage),
                new("Sample depth", SoilTestDBColumn.SampleDepth),
                new("OM", SoilTestDBColumn.OM_UNK_Percent),
                new("N1", SoilTestDBColumn.NO3_UNK_lbs),
                new("N2", SoilTestDBColumn.NO3_UNK_lbs__Subsoil),
                new("Total N", SoilTestDBColumn.TotalN_UNK_ppm),
                new("N1(ppm)", SoilTestDBColumn.NO3_UNK_ppm),
                new("N2(ppm)", SoilTestDBColumn.NO3_UNK_ppm__6to24in),
                new("VAST", SoilTestDBColumn.VAST_UNK_ppm),
                new("SLAN", SoilTestDBColumn.SLAN_UNK_lbs),
                new("P-Bray", SoilTestDBColumn.P_Bray1_ppm),
                new("P-Olsen", SoilTestDBColumn.P_Olsen_ppm),
                new("K", SoilTestDBColumn.K_UNK_ppm),
                new("Ca", SoilTestDBColumn.Ca_UNK_ppm),
                new("Mg", SoilTestDBColumn.Mg_UNK_ppm),
                new("Zn", SoilTestDBColumn.Zn_UNK_ppm),
                new("Mn", SoilTestDBColumn.Mn_UNK_ppm),
                new("Fe", SoilTestDBColumn.Fe_UNK_ppm),
                new("Al", SoilTestDBColumn.Al_UNK_ppm),
                new("Cu", SoilTestDBColumn.Cu_UNK_ppm),
                new("S", SoilTestDBColumn.S_UNK_ppm),
                new("Na", SoilTestDBColumn.Na_UNK_ppm),
                new("Cl", SoilTestDBColumn.Cl_UNK_ppm),
                new("Salts 1", SoilTestDBColumn.EC_UNK_UNK),
                new("Salts 2", SoilTestDBColumn.EC_UNK_UNK__Subsoil),
                new("Excess Lime", SoilTestDBColumn.ExcessLime_UNK_Rating),
                new("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new("Sub pH", SoilTestDBColumn.pH_1to1Water_pH__Subsoil),
                new("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
                new("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new("HT3", SoilTestDBColumn.CO2_Solvita_ppm),
                new("H2O Nitrate", SoilTestDBColumn.NO3_H2O_ppm),
                new("H2O Ammoniacal", SoilTestDBColumn.NH4_H2O_ppm),
                new("C:N Ratio", SoilTestDBColumn.CtoN_UNK_Ratio),
                new("Organic N-WEON", SoilTestDBColumn.OrganicN_WEON_ppm),
                new("Inorganic N", SoilTestDBColumn.InorganicN_UNK_ppm),
                new("Mac WEON", SoilTestDBColumn.MacWEON_UNK_ppm),
                new("WEOC", SoilTestDBColumn.C_WEOC_ppm),
                new("Total Est N-Release",SoilTestDBColumn.EstNRelease_UNK_UNK),
                new("Total P H3A", SoilTestDBColumn.TotalP_H3A_ppm),
                new("Inorganic P H3A", SoilTestDBColumn.InorganicP_H3A_ppm),
                new("Organic P H3A", SoilTestDBColumn.OrganicP_H3A_ppm),
                new("Available P2O5", SoilTestDBColumn.AvailableP2O5_UNK_lbs),
                new("P-Sat", SoilTestDBColumn.PSaturation_UNK_Percent),
                new("K H3A", SoilTestDBColumn.K_H3A_ppm),
                new("Ca H3A", SoilTestDBColumn.Ca_H3A_ppm),
                new("Ca-Sat", SoilTestDBColumn.Ca_UNK_Percent),
                new("Fe H3A", SoilTestDBColumn.Fe_H3A_ppm),
                new("Al H3A", SoilTestDBColumn.Al_H3A_ppm),
                new("Fe & Al Factor", SoilTestDBColumn.FeAlFactor_UNK_Index),
                new("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new("%Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new("Population", SoilTestDBColumn.NotImported),
                new("N Rating", SoilTestDBColumn.NotImported),
                new("P Rating", SoilTestDBColumn.NotImported),
                new("K Rating", SoilTestDBColumn.NotImported),
                new("Intended Crop", SoilTestDBColumn.NotImported),
                new("Yield Goal", SoilTestDBColumn.NotImported),
                new("Nitrogen Recommendation", SoilTestDBColumn.NotImported),
                new("Sulfur Recommendation", SoilTestDBColumn.NotImported),
                new("Phosphorus Recomendation", SoilTestDBColumn.NotImported),
                new("Potassium Recommendation", SoilTestDBColumn.NotImported),
                new("Zinc Recommendation", SoilTestDBColumn.NotImported)
            });

        }
    } //End of Class
}   //End of Namespace
