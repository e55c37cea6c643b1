/*
 * Defines one fixed CSV layout of 28 named columns, each tied to a SoilTestDBColumn. The base
 * class's VerifyFormat can then match a file's header row against it and record where each column
 * sits, and ParseWithFormat reads data rows by those positions.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    public class SoilTestFormat_EldafenCustom : SoilTestFormat
    {
        public SoilTestFormat_EldafenCustom()
        {
            // This text is returned as ParseResult.ImportType for files parsed with this format.
            ImportType = "Eldafen Custom";
            // VerifyFormat rejects a header row unless it has exactly 28 columns and every file
            // header equals one below, ignoring case. ParseWithFormat also skips any data row that
            // does not split into 28 values. UnitsLineCount stays 0 and IsUnitSetValid is not
            // overridden, so data rows follow the header directly.
            ExactNumberOfColumns = true;

            // Each header text must appear in the file's header row with this exact case, because
            // VerifyFormat finds it with List.Contains and stores its IndexOf in ColumnInFile. The
            // file may therefore list the columns in any order. "Sample ID" is the only SampleName
            // column, which ParseWithFormat requires. "First Name" and "Actual zone" must be
            // present but are NotImported.
            SetColumnHeaders(
                new SoilTestFormatColumnHeader("First Name", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Sample ID", SoilTestDBColumn.SampleName),
                new SoilTestFormatColumnHeader("Actual zone", SoilTestDBColumn.NotImported),
                new SoilTestFormatColumnHeader("Zone", SoilTestDBColumn.ZoneID),
                new SoilTestFormatColumnHeader("DateSam", SoilTestDBColumn.SamplingDate),
                new SoilTestFormatColumnHeader("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new SoilTestFormatColumnHeader("BpH", SoilTestDBColumn.pH_Buffer_pH),
                new SoilTestFormatColumnHeader("K ppm", SoilTestDBColumn.K_UNK_ppm),
                new SoilTestFormatColumnHeader("N1 lb", SoilTestDBColumn.NO3_UNK_lbs),
                new SoilTestFormatColumnHeader("OM", SoilTestDBColumn.OM_UNK_Percent),
                new SoilTestFormatColumnHeader("Ca ppm", SoilTestDBColumn.Ca_UNK_ppm),
                new SoilTestFormatColumnHeader("Mg ppm", SoilTestDBColumn.Mg_UNK_ppm),
                new SoilTestFormatColumnHeader("CEC meq", SoilTestDBColumn.CEC_UNK_meq),
                new SoilTestFormatColumnHeader("H meq", SoilTestDBColumn.H_UNK_meq),
                new SoilTestFormatColumnHeader("BS K%", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Ca%", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Mg%", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new SoilTestFormatColumnHeader("BS H%", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new SoilTestFormatColumnHeader("BS Na%", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new SoilTestFormatColumnHeader("P-O ppm", SoilTestDBColumn.P_Olsen_ppm),
                new SoilTestFormatColumnHeader("Salt1", SoilTestDBColumn.EC_UNK_UNK),
                new SoilTestFormatColumnHeader("S1 lb", SoilTestDBColumn.S_UNK_lbs),
                new SoilTestFormatColumnHeader("Na ppm", SoilTestDBColumn.Na_UNK_ppm),
                new SoilTestFormatColumnHeader("Zn ppm", SoilTestDBColumn.Zn_UNK_ppm),
                new SoilTestFormatColumnHeader("Mn ppm", SoilTestDBColumn.Mn_UNK_ppm),
                new SoilTestFormatColumnHeader("Cu ppm", SoilTestDBColumn.Cu_UNK_ppm),
                new SoilTestFormatColumnHeader("B ppm", SoilTestDBColumn.B_UNK_ppm),
                new SoilTestFormatColumnHeader("Cl-1 lb", SoilTestDBColumn.Cl_UNK_lbs)
            );
        }
    }
}
