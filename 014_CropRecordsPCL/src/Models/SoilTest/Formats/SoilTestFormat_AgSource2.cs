/*
 * Declares the "Ag Source 2" import layout, pairing each header name in the lab file with the
 * database column for its values; NotImported entries are named but not stored.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
    {
    public class SoilTestFormat_AgSource2 : SoilTestFormat
        {
        public SoilTestFormat_AgSource2()
            {
            // This ImportType contains a space, unlike the other layout names set in these files,
            // such as "AgSource".
            ImportType = "Ag Source 2";
            // Barcode supplies the lab number and Sample_No the sample name, while Farmer and
            // Field_ID are NotImported. Lime_Index is stored as buffer pH, %_OM as organic matter
            // percent, and Phos_PPM as P with no stated method. The other % columns go to base
            // saturation except %BS, which, like Nitrate_PPM and P-2_PPM, is listed but
            // NotImported, so its values are dropped.
            base.SetColumnHeaders(
                new SoilTestFormatColumnHeader("Farmer", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Barcode", SoilTestDBColumn.LabNumber),
                new SoilTestFormatColumnHeader("Field_ID", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sample_No", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("Lime_Index", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("%_OM", SoilTestDBColumn.OM_UNK_Percent),

                new SoilTestFormatColumnHeader("Phos_PPM", SoilTestDBColumn.P_UNK_ppm),
                new SoilTestFormatColumnHeader("K_PPM", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("Ca_PPM", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Mg_PPM", SoilTestDBColumn.Mg_UNK_ppm),

                new SoilTestFormatColumnHeader("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("%BS", SoilTestDBColumn.NotImported),

                new SoilTestFormatColumnHeader("%K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("%Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("%Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("%H", SoilTestDBColumn.BaseSatH_UNK_Percent),

                new SoilTestFormatColumnHeader("Mn_PPM", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Zn_PPM", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("B_PPM", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("S_PPM", SoilTestDBColumn.S_UNK_ppm),
                new SoilTestFormatColumnHeader("Cu_PPM", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("Fe_PPM", SoilTestDBColumn.Fe_UNK_ppm),
                new SoilTestFormatColumnHeader("Na_PPM", SoilTestDBColumn.Na_UNK_ppm),

                new SoilTestFormatColumnHeader("Nitrate_PPM", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("P-2_PPM", SoilTestDBColumn.NotImported)
            );
            }
        }
    }
