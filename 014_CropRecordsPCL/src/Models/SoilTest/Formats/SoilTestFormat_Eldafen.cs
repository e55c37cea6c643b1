/*
 * Declares the "Eldafen" import layout: each header name in the lab file is paired with a database
 * column, and topsoil and subsoil readings of the same nutrient are kept in separate columns.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    /// <summary>
    /// SoilTestFormat_EldafenWDepth repeats this table with a "Sample Depth" entry added, and
    /// GetAllFormats lists it ahead of this one.
    /// </summary>
    public class SoilTestFormat_Eldafen : SoilTestFormat
        {
        public SoilTestFormat_Eldafen()
            {
            ImportType = "Eldafen";
            // Names numbered 1 hold the first layer and go to the plain columns, while "N2 lb",
            // "S2 lb" and "Salt2" go to the matching __Subsoil columns. Units follow the header:
            // lb headers go to lbs columns and ppm headers to ppm columns, both Salt names are
            // stored as EC with unknown units, "P-O ppm" is Olsen P, "P-B1 ppm" is Bray-1 P, and
            // the BS names go to base saturation.
            base.SetColumnHeaders(
                new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("BpH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("P-O ppm", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("K ppm", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("S1 lb", SoilTestDBColumn.S_UNK_lbs),
                new SoilTestFormatColumnHeader("Zn ppm", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Salt1", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Cl-1 lb", SoilTestDBColumn.Cl_UNK_lbs),
                new SoilTestFormatColumnHeader("Cu ppm", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("B ppm", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("N1 lb", SoilTestDBColumn.NO3_UNK_lbs),

                new SoilTestFormatColumnHeader("N2 lb", SoilTestDBColumn.NO3_UNK_lbs__Subsoil),
                new SoilTestFormatColumnHeader("S2 lb", SoilTestDBColumn.S_UNK_lbs__Subsoil),

                new SoilTestFormatColumnHeader("Mg ppm", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Ca ppm", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Fe ppm", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Na ppm", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("BS Mg%", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Ca%", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Na%", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("BS K%", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("BS H%", SoilTestDBColumn.BaseSatH_UNK_Percent),

                new SoilTestFormatColumnHeader("Salt2", SoilTestDBColumn.EC_UNK_UNK__Subsoil),

                new SoilTestFormatColumnHeader("CEC meq", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("P-B1 ppm", SoilTestDBColumn.P_Bray1_ppm),
                new SoilTestFormatColumnHeader("Mn ppm", SoilTestDBColumn.Mn_UNK_ppm)
            );
            }
        }
    }
