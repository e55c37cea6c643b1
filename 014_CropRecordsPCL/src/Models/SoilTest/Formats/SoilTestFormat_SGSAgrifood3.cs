/*
 * Describes the SGSAgrifood3 soil test layout as a fixed list pairing each header text with the
 * database column it fills. The constructor sets ImportType and passes the list to
 * SetColumnHeaders in a single call. It matches SGSAgrifood2 header for header with two
 * exceptions: sulfur arrives under "S" and lands in S_UNK_lbs rather than arriving as "SOS" in
 * ppm, and the "KMG" ratio header is absent.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Holds 32 headers. Report_ID, Name_1, Name_2 and Description are paired with NotImported,
    /// while Sample and Lab_ID supply the sample name and lab number.
    /// </summary>
    public class SoilTestFormat_SGSAgrifood3 : SoilTestFormat
    {

        /// <summary>
        /// Parameterless, so all instances get identical settings and an identical header list.
        /// </summary>
        public SoilTestFormat_SGSAgrifood3()
        {
            // Only the final digit separates this type string from "SGSAgrifood2", although the
            // two header lists differ in two entries.
            ImportType = "SGSAgrifood3";
            // Here "S" goes to S_UNK_lbs, the column named for pounds, so sulfur from this layout
            // is not stored in the same column as the "SOS" ppm readings of SGSAgrifood2. "BPH"
            // goes to buffer pH and "PH" to 1:1 water pH. "TS" maps to an EC column with unknown
            // method and unit.
            SetColumnHeaders(
                new[]{
                    new SoilTestFormatColumnHeader("Report_ID",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Name_1",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Name_2",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Sample",SoilTestDBColumn.SampleName),
                    new SoilTestFormatColumnHeader("Description",SoilTestDBColumn.NotImported),

                    new SoilTestFormatColumnHeader("Lab_ID",SoilTestDBColumn.LabNumber),


                    new SoilTestFormatColumnHeader("PH",SoilTestDBColumn.pH_1to1Water_pH),
                    new SoilTestFormatColumnHeader("BPH",SoilTestDBColumn.pH_Buffer_pH), //Buffer pH
                    new SoilTestFormatColumnHeader("TS",SoilTestDBColumn.EC_UNK_UNK),
                    new SoilTestFormatColumnHeader("OM",SoilTestDBColumn.OM_UNK_Percent),
                    new SoilTestFormatColumnHeader("N",SoilTestDBColumn.NO3_UNK_ppm),
                    new SoilTestFormatColumnHeader("P",SoilTestDBColumn.P_Olsen_ppm),
                    new SoilTestFormatColumnHeader("BP1",SoilTestDBColumn.P_Bray1_ppm),
                    new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),
                    new SoilTestFormatColumnHeader("MG",SoilTestDBColumn.Mg_UNK_ppm),
                    new SoilTestFormatColumnHeader("CA",SoilTestDBColumn.Ca_UNK_ppm),
                    new SoilTestFormatColumnHeader("NA",SoilTestDBColumn.Na_UNK_ppm),
                    new SoilTestFormatColumnHeader("S",SoilTestDBColumn.S_UNK_lbs),
                    new SoilTestFormatColumnHeader("ZN",SoilTestDBColumn.Zn_UNK_ppm),
                    new SoilTestFormatColumnHeader("ZNX",SoilTestDBColumn.Zn_UNK_Index),
                    new SoilTestFormatColumnHeader("MN",SoilTestDBColumn.Mn_UNK_ppm),
                    new SoilTestFormatColumnHeader("MNX",SoilTestDBColumn.Mn_UNK_Index),
                    new SoilTestFormatColumnHeader("CU",SoilTestDBColumn.Cu_UNK_ppm),
                    new SoilTestFormatColumnHeader("FE",SoilTestDBColumn.Fe_UNK_ppm),
                    new SoilTestFormatColumnHeader("B",SoilTestDBColumn.B_UNK_ppm),
                    new SoilTestFormatColumnHeader("TEX",SoilTestDBColumn.Texture_UNK_Class),
                    new SoilTestFormatColumnHeader("CEC",SoilTestDBColumn.CEC_UNK_meq),
                    new SoilTestFormatColumnHeader("BSK",SoilTestDBColumn.BaseSatK_UNK_Percent),
                    new SoilTestFormatColumnHeader("BSM",SoilTestDBColumn.BaseSatMg_UNK_Percent),
                    new SoilTestFormatColumnHeader("BSC",SoilTestDBColumn.BaseSatCa_UNK_Percent),
                    new SoilTestFormatColumnHeader("BSH",SoilTestDBColumn.BaseSatH_UNK_Percent),
                    new SoilTestFormatColumnHeader("AE",SoilTestDBColumn.Acidity_UNK_meq)
                }
                );


        }
    }
}
