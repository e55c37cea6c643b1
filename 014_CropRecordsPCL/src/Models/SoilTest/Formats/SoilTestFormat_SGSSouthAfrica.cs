/*
 * Describes the SGS South Africa soil test layout as a list pairing each header text with a
 * database column; its headers mix English and Afrikaans labels. The constructor sets ImportType,
 * turns on ExactNumberOfColumns, and then passes the list to SetColumnHeaders. Every one of its 31
 * headers maps to a real column, and none is paired with NotImported.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Identification uses only two leading headers, "Lab No" for the lab number and "Verwysings
    /// no" for the sample name, with no report or name columns to skip.
    /// </summary>
    public class SoilTestFormat_SGSSouthAfrica : SoilTestFormat
    {

        /// <summary>
        /// Parameterless, so each instance ends up with the same type string, the same flag and the
        /// same 31 headers.
        /// </summary>
        public SoilTestFormat_SGSSouthAfrica()
        {
            ImportType = "SGS South Africa";
            // Among the formats in this document, only this one sets ExactNumberOfColumns. The
            // others leave it at whatever value the base type gives.
            ExactNumberOfColumns = true;
            // Potassium, calcium, magnesium and sodium each appear twice: the plain headers ("K",
            // "Ca", "Mg", "Na") fill ppm columns, and the "%"-prefixed ones fill base saturation
            // percentages. Phosphorus is split by method, with "PBray1" going to Bray-1 and "P
            // Mehlich III" to Mehlich-3. "C" goes to organic carbon rather than organic matter,
            // "UIT H+" to KCl acidity, and "SUUR.V" to acid saturation. The ratio headers each
            // keep their own column, and header text such as "(Ca+Mg)/K" includes its symbols.
            SetColumnHeaders(
                new[]{
                    new SoilTestFormatColumnHeader("Lab No",SoilTestDBColumn.LabNumber),
                    new SoilTestFormatColumnHeader("Verwysings no",SoilTestDBColumn.SampleName),

                    //Results
                    new SoilTestFormatColumnHeader("pH (KCl)",SoilTestDBColumn.pH_KCl_pH), //pH-KCL
                    new SoilTestFormatColumnHeader("UIT H+",SoilTestDBColumn.Acidity_KCl_meq), //waterstofione, taar
                    new SoilTestFormatColumnHeader("PBray1",SoilTestDBColumn.P_Bray1_ppm), //P NH Cl (mg/kg)
                    new SoilTestFormatColumnHeader("P Mehlich III",SoilTestDBColumn.P_Mehlich3_ppm), //P Mehlich 3 (mg/kg)
                         
                    new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),  //ammonium acetaat
                    new SoilTestFormatColumnHeader("Ca",SoilTestDBColumn.Ca_UNK_ppm), //ammonium acetaat
                    new SoilTestFormatColumnHeader("Mg",SoilTestDBColumn.Mg_UNK_ppm), //ammonium acetaat
                    new SoilTestFormatColumnHeader("Na",SoilTestDBColumn.Na_UNK_ppm), //ammonium acetaat
                    new SoilTestFormatColumnHeader("%K",SoilTestDBColumn.BaseSatK_UNK_Percent),
                    new SoilTestFormatColumnHeader("%Ca",SoilTestDBColumn.BaseSatCa_UNK_Percent),
                    new SoilTestFormatColumnHeader("%Mg",SoilTestDBColumn.BaseSatMg_UNK_Percent),
                    new SoilTestFormatColumnHeader("%Na",SoilTestDBColumn.BaseSatNa_UNK_Percent),
                    new SoilTestFormatColumnHeader("SUUR.V",SoilTestDBColumn.AciditySaturation_UNK_Percent), //Acid saturation percentage
                    new SoilTestFormatColumnHeader("Ca:Mg",SoilTestDBColumn.CatoMg_UNK_Ratio),
                    new SoilTestFormatColumnHeader("(Ca+Mg)/K",SoilTestDBColumn.CaMgtoK_UNK_Ratio),
                    new SoilTestFormatColumnHeader("Mg:K",SoilTestDBColumn.MgtoK_UNK_Ratio),
                    new SoilTestFormatColumnHeader("S-Waarde",SoilTestDBColumn.SValue_UNK_meq),
                    new SoilTestFormatColumnHeader("Na:K",SoilTestDBColumn.NatoK_UNK_Ratio),
                    new SoilTestFormatColumnHeader("CEC",SoilTestDBColumn.CEC_UNK_meq), //Taarkapasiteit
                    new SoilTestFormatColumnHeader("Digtheid",SoilTestDBColumn.BulkDensity_UNK_gcm3), //Density
                    new SoilTestFormatColumnHeader("S",SoilTestDBColumn.S_UNK_ppm),
                    new SoilTestFormatColumnHeader("Fe",SoilTestDBColumn.Fe_UNK_ppm),
                    new SoilTestFormatColumnHeader("Mn",SoilTestDBColumn.Mn_UNK_ppm),
                    new SoilTestFormatColumnHeader("Cu",SoilTestDBColumn.Cu_UNK_ppm),
                    new SoilTestFormatColumnHeader("Zn",SoilTestDBColumn.Zn_UNK_ppm),
                    new SoilTestFormatColumnHeader("B",SoilTestDBColumn.B_UNK_ppm),

                    new SoilTestFormatColumnHeader("C",SoilTestDBColumn.OrganicC_UNK_Percent),

                    new SoilTestFormatColumnHeader("NH4-N",SoilTestDBColumn.NH4_UNK_ppm),
                    new SoilTestFormatColumnHeader("NO3-N",SoilTestDBColumn.NO3_UNK_ppm)
                }
            );

        }



    }
}
