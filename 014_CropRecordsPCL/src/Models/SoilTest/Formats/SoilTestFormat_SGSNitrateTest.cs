namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// SGS Nitrate test
    /// </summary>
    public class SoilTestFormat_SGSNitrateTest : SoilTestFormat
    {
        /// <summary>
        /// Layout for the nitrate-only report. It fills just the sample name, lab number, nitrate
        /// and ammonium values.
        /// </summary>
        public SoilTestFormat_SGSNitrateTest()
        {
            // The spaces are part of the identity string, so they must be kept exactly as written.
            ImportType = "SGS Nitrate Test";
            // The moisture column is listed but not imported. It still has to be named, so the
            // heading row is recognised and the dry-weight columns that follow it line up.
            SetColumnHeaders(
                new[]{
                    new SoilTestFormatColumnHeader("Report_ID",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Name_1",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Name_2",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Sample",SoilTestDBColumn.SampleName),
                    new SoilTestFormatColumnHeader("Description",SoilTestDBColumn.NotImported),

                    new SoilTestFormatColumnHeader("Lab_ID",SoilTestDBColumn.LabNumber),


                    new SoilTestFormatColumnHeader("DMPCNT",SoilTestDBColumn.NotImported),  //this contains the soil sample moisture and if testing nitrate, can be ignored
                    new SoilTestFormatColumnHeader("NO3DMC",SoilTestDBColumn.NO3_UNK_ppm), //dry weight concentration of nitrate-N (NO3-N) in soil
                    new SoilTestFormatColumnHeader("NH4DMC",SoilTestDBColumn.NH4_UNK_ppm) //dry weight concentration of ammonium-N (NH4-N) in soil


                }
                );


        }
    }
}
