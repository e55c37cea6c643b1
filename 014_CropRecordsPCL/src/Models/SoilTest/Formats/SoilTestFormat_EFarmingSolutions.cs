/*
 * Configures the EFarmingSolutions import layout entirely in the constructor: an import type name
 * and an ordered list of header-to-database-column pairs. It sets neither UnitsLineCount nor
 * ContainsComments and does not override IsUnitSetValid, leaving all three to the base class.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// No members beyond the constructor.
    /// </summary>
    public class SoilTestFormat_EFarmingSolutions : SoilTestFormat
    {
        public SoilTestFormat_EFarmingSolutions()
        {
            // ImportType is the only setting assigned here; every other setting keeps its
            // base-class value.
            ImportType = "EFarmingSolutions";

            // Every entry maps to a real target, none to NotImported. Sample ID feeds SampleName
            // rather than SampleID, Klei% feeds Clay_UNK_Percent, and Dens. feeds
            // BulkDensity_UNK_gcm3. The plain AmAc cation columns feed the _ppm targets, while
            // their % forms feed the BaseSat*_UNK_Percent targets.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new SoilTestFormatColumnHeader( "Sample ID", SoilTestDBColumn.SampleName ),
                new SoilTestFormatColumnHeader( "Klei%", SoilTestDBColumn.Clay_UNK_Percent ),
                new SoilTestFormatColumnHeader( "pH KCl", SoilTestDBColumn.pH_1to1Water_pH ),
                new SoilTestFormatColumnHeader( "P Bray1", SoilTestDBColumn.P_Bray1_ppm ),
                new SoilTestFormatColumnHeader( "K AmAc", SoilTestDBColumn.K_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Na AmAc", SoilTestDBColumn.Na_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Ca AmAc", SoilTestDBColumn.Ca_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Mg AmAc", SoilTestDBColumn.Mg_UNK_ppm ),
                new SoilTestFormatColumnHeader( "EXCH ACID KCl", SoilTestDBColumn.Acidity_KCl_meq ),
                new SoilTestFormatColumnHeader( "Ca% AmAc", SoilTestDBColumn.BaseSatCa_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Mg% AmAc", SoilTestDBColumn.BaseSatMg_UNK_Percent ),
                new SoilTestFormatColumnHeader( "K% AmAc", SoilTestDBColumn.BaseSatK_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Na% AmAc", SoilTestDBColumn.BaseSatNa_UNK_Percent ),
                new SoilTestFormatColumnHeader( "ACID SAT. AmAc", SoilTestDBColumn.AciditySaturation_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Ca:Mg AmAc", SoilTestDBColumn.CatoMg_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "(Ca+Mg)/K AmAc", SoilTestDBColumn.CaMgtoK_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "Mg:K AmAc", SoilTestDBColumn.MgtoK_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "S-VALUE AmAc", SoilTestDBColumn.SValue_UNK_meq ),
                new SoilTestFormatColumnHeader( "Na:K AmAc", SoilTestDBColumn.NatoK_UNK_Ratio ),
                new SoilTestFormatColumnHeader( "CEC", SoilTestDBColumn.CEC_UNK_meq ),
                new SoilTestFormatColumnHeader( "Dens.", SoilTestDBColumn.BulkDensity_UNK_gcm3 ),
                new SoilTestFormatColumnHeader( "S AmAc", SoilTestDBColumn.S_UNK_ppm ),
            });
        }
    }
}
