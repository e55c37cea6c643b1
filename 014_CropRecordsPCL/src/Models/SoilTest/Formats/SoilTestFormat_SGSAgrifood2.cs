/*
 * Describes the SGSAgrifood2 soil test layout by pairing each expected header text with the
 * database column its values belong to. The constructor names the format through ImportType and
 * hands the whole header list to SetColumnHeaders in one call. Headers paired with NotImported are
 * still listed but have no target column. The mapping is fixed at construction, and the class adds
 * no other members.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Of its 33 headers, four (Report_ID, Name_1, Name_2 and Description) map to NotImported.
    /// "Sample" and "Lab_ID" supply the sample name and lab number, and the remaining 27 fill
    /// result columns.
    /// </summary>
    public class SoilTestFormat_SGSAgrifood2 : SoilTestFormat
    {

        /// <summary>
        /// Takes no arguments, so every instance carries the same ImportType and the same 33-entry
        /// header list.
        /// </summary>
        public SoilTestFormat_SGSAgrifood2()
        {
            // Differs from the SGSAgrifood3 type string only in its final digit, even though the
            // two header lists are not identical.
            ImportType = "SGSAgrifood2";
            // Phosphorus appears twice under different methods: "P" goes to the Olsen column and
            // "BP1" to the Bray-1 column. "ZNX" and "MNX" carry zinc and manganese index values
            // beside the "ZN" and "MN" ppm readings. "SOS" feeds sulfur in ppm, "TS" fills an EC
            // column whose method and unit are both marked unknown, and "KMG" fills the K to Mg
            // ratio, a header SGSAgrifood3 does not list.
            SetColumnHeaders(
                new[]{
                    new SoilTestFormatColumnHeader("Report_ID",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Name_1",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Name_2",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Sample",SoilTestDBColumn.SampleName),
                    new SoilTestFormatColumnHeader("Description",SoilTestDBColumn.NotImported),

                    new SoilTestFormatColumnHeader("Lab_ID",SoilTestDBColumn.LabNumber),


                    new SoilTestFormatColumnHeader("PH",SoilTestDBColumn.pH_1to1Water_pH),
                    new SoilTestFormatColumnHeader("BPH",SoilTestDBColumn.pH_Buffer_pH),
                    new SoilTestFormatColumnHeader("TS",SoilTestDBColumn.EC_UNK_UNK),
                    new SoilTestFormatColumnHeader("OM",SoilTestDBColumn.OM_UNK_Percent),
                    new SoilTestFormatColumnHeader("N",SoilTestDBColumn.NO3_UNK_ppm),
                    new SoilTestFormatColumnHeader("P",SoilTestDBColumn.P_Olsen_ppm),
                    new SoilTestFormatColumnHeader("BP1",SoilTestDBColumn.P_Bray1_ppm),
                    new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),
                    new SoilTestFormatColumnHeader("MG",SoilTestDBColumn.Mg_UNK_ppm),
                    new SoilTestFormatColumnHeader("CA",SoilTestDBColumn.Ca_UNK_ppm),
                    new SoilTestFormatColumnHeader("NA",SoilTestDBColumn.Na_UNK_ppm),
                    new SoilTestFormatColumnHeader("SOS",SoilTestDBColumn.S_UNK_ppm),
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
                    new SoilTestFormatColumnHeader("AE",SoilTestDBColumn.Acidity_UNK_meq),
                    new SoilTestFormatColumnHeader("KMG",SoilTestDBColumn.KtoMg_UNK_Ratio)
                }
                );

        }
    }
}
