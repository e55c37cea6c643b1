/*
 * Declares the "AgSource" import layout: a fixed table pairing each header name in the lab file
 * with the database column for its values, where NotImported marks columns that are named but not
 * stored.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public class SoilTestFormat_AgSource : SoilTestFormat
        {
        public SoilTestFormat_AgSource()
            {
            // "AgSource" is written without a space, unlike "Ag Source 2" used by the second
            // AgSource layout.
            ImportType = "AgSource";
            // Four phosphorus columns are kept apart by method: P_Bray1, P_M3 (to the Mehlich-3
            // column), P_Bray2 and P_Olsen each have their own column, and WETK goes to
            // water-extract K rather than the general K column. The _SAT names go to base
            // saturation except BS_SAT, which, like Field_Id, is NotImported. N03_N is spelled
            // with a digit zero and is stored as nitrate; SALTS is stored as EC with unknown
            // units, and CEC in meq.
            base.SetColumnHeaders(
                new SoilTestFormatColumnHeader("samp_id", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("PH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("BPH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("P_Bray1",SoilTestDBColumn.P_Bray1_ppm),
                new SoilTestFormatColumnHeader("P_M3",SoilTestDBColumn.P_Mehlich3_ppm),
                new SoilTestFormatColumnHeader("P_Bray2", SoilTestDBColumn.P_Bray2_ppm),
                new SoilTestFormatColumnHeader("P_Olsen", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("K", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("WETK", SoilTestDBColumn.K_WaterExtract_ppm),
                new SoilTestFormatColumnHeader("S", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("ZN", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("CA", SoilTestDBColumn.Ca_UNK_ppm), 
                new SoilTestFormatColumnHeader("MG", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("Na", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("BS_SAT", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("H_SAT", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("K_SAT", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("MG_SAT", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("CA_SAT", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("NA_SAT", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("FE", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("CU", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("MN", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("B", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("N03_N", SoilTestDBColumn.NO3_UNK_ppm),
                new SoilTestFormatColumnHeader("SALTS", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("Field_Id", SoilTestDBColumn.NotImported)
            );
            }
        }
    }
