/*
 * Declares the "AandL" import layout: a fixed table that pairs each header name expected in a lab
 * file with the database column its values belong to.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    /// <summary>
    /// Unlike AandL2 to AandL4, which read their tables from SoilTest_AandL, this layout lists its
    /// header pairs inline.
    /// </summary>
    public class SoilTestFormat_AandL : SoilTestFormat
        {
        

        /// <summary>
        /// Each new instance builds its own table, and GetAllFormats creates fresh instances on
        /// every call.
        /// </summary>
        public SoilTestFormat_AandL()
            {
            ImportType = "AandL";
            // Most names are bare element symbols; the ones that carry a method are "Buffer" for
            // buffer pH, "Bicarb" for Olsen P and "P1" for Bray-1 P, while plain "pH" goes to the
            // 1:1 water pH column. "Salt" is stored as EC with unknown units, the names ending in
            // Percent go to base saturation columns, PPercentSaturation goes to P saturation,
            // "KperMg" becomes a K to Mg ratio, and "CEC" is stored in meq.
            base.SetColumnHeaders(
                new SoilTestFormatColumnHeader("SampleID", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("LabNo", SoilTestDBColumn.LabNumber),
                new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("Mn", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Buffer", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("Salt", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Bicarb", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("K", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("CA", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("NO3N", SoilTestDBColumn.NO3_UNK_ppm),
                new SoilTestFormatColumnHeader("Cu", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("Cl", SoilTestDBColumn.Cl_UNK_ppm),
                new SoilTestFormatColumnHeader("B", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("Zn", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("P1", SoilTestDBColumn.P_Bray1_ppm),
                new SoilTestFormatColumnHeader("Mg", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("S", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("Fe", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Al", SoilTestDBColumn.Al_UNK_ppm),
                new SoilTestFormatColumnHeader("Na", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("PPercentSaturation", SoilTestDBColumn.PSaturation_UNK_Percent),
                new SoilTestFormatColumnHeader("MgPercent", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("CaPercent", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("HPercent", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("NaPercent", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("KPercent", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("KperMg", SoilTestDBColumn.KtoMg_UNK_Ratio),
                new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq)
            );
            }
        }
    }
