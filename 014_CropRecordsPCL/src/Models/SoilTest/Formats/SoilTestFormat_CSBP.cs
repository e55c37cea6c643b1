/*
 * Defines the CSBP import layout by configuration alone. The constructor sets the import type, one
 * units line and the ordered header-to-database-column pairs. Unlike the APAL formats, it neither
 * overrides IsUnitSetValid nor sets ContainsComments, so both behave as the base class defines
 * them.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Holds no state of its own beyond what the constructor assigns to base-class members.
    /// </summary>
    public class SoilTestFormat_CSBP : SoilTestFormat
    {
        public SoilTestFormat_CSBP()
        {
            // This literal differs from the ImportType value of every other format shown.
            ImportType = "CSBP";
            // One units line is declared, although this class overrides no unit check.
            UnitsLineCount = 1;

            // Four entries have empty header text; each maps to NotImported and takes up a slot in
            // the array like any other entry. The exchangeable Ca, Mg, K and Na entries feed _meq
            // targets, while Exc. Aluminium feeds Al_UNK_cmol. Gravel, Code, Customer, Nitrate
            // Nitrogen and Saturation Paste % are NotImported. The four Saturation Paste cation
            // entries feed their own *_SatPaste_meq targets, separate from the exchangeable ones.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new SoilTestFormatColumnHeader( "Lab Number", SoilTestDBColumn.LabNumber ),
                new SoilTestFormatColumnHeader( "", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Name", SoilTestDBColumn.SampleName ),
                new SoilTestFormatColumnHeader( "", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Code", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Customer", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Depth", SoilTestDBColumn.SampleDepth ),
                new SoilTestFormatColumnHeader( "Colour", SoilTestDBColumn.Color_UNK_Munsell ),
                new SoilTestFormatColumnHeader( "Gravel", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Texture", SoilTestDBColumn.Texture_UNK_Class ),
                new SoilTestFormatColumnHeader( "Ammonium Nitrogen", SoilTestDBColumn.NH4_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Nitrate Nitrogen", SoilTestDBColumn.NotImported ),
                new SoilTestFormatColumnHeader( "Phosphorus Colwell", SoilTestDBColumn.P_Colwell_ppm ),
                new SoilTestFormatColumnHeader( "Potassium Colwell", SoilTestDBColumn.K_Colwell_ppm ),
                new SoilTestFormatColumnHeader( "Sulfur", SoilTestDBColumn.S_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Organic Carbon", SoilTestDBColumn.OrganicC_UNK_Percent ),
                new SoilTestFormatColumnHeader( "Conductivity", SoilTestDBColumn.EC_UNK_UNK ),
                new SoilTestFormatColumnHeader( "pH Level (CaCl2)", SoilTestDBColumn.pH_CaCl2_pH ),
                new SoilTestFormatColumnHeader( "pH Level (H20)", SoilTestDBColumn.pH_1to1Water_pH ),
                new SoilTestFormatColumnHeader( "DTPA Copper", SoilTestDBColumn.Cu_UNK_ppm ),
                new SoilTestFormatColumnHeader( "DTPA Iron", SoilTestDBColumn.Fe_UNK_ppm ),
                new SoilTestFormatColumnHeader( "DTPA Manganese", SoilTestDBColumn.Mn_UNK_ppm ),
                new SoilTestFormatColumnHeader( "DTPA Zinc", SoilTestDBColumn.Zn_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Exc. Aluminium", SoilTestDBColumn.Al_UNK_cmol ),
                new SoilTestFormatColumnHeader( "Exc. Calsium", SoilTestDBColumn.Ca_UNK_meq ),
                new SoilTestFormatColumnHeader( "Exc. Magnesium", SoilTestDBColumn.Mg_UNK_meq ),
                new SoilTestFormatColumnHeader( "Exc. Potassium", SoilTestDBColumn.K_UNK_meq ),
                new SoilTestFormatColumnHeader( "Exc. Sodium", SoilTestDBColumn.Na_UNK_meq ),
                new SoilTestFormatColumnHeader( "Boron Hot CaCl2", SoilTestDBColumn.B_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Cloride", SoilTestDBColumn.Cl_UNK_ppm ),
                new SoilTestFormatColumnHeader( "Total Phosphorus", SoilTestDBColumn.TotalP_UNK_ppm ),
                new SoilTestFormatColumnHeader( "ECe", SoilTestDBColumn.ECe_UNK_meq ),
                new SoilTestFormatColumnHeader( "Saturation Paste exch. Ca", SoilTestDBColumn.Ca_SatPaste_meq ),
                new SoilTestFormatColumnHeader( "Saturation Paste exch. K", SoilTestDBColumn.K_SatPaste_meq ),
                new SoilTestFormatColumnHeader( "Saturation Paste exch. Mg", SoilTestDBColumn.Mg_SatPaste_meq ),
                new SoilTestFormatColumnHeader( "Saturation Paste exch. Na", SoilTestDBColumn.Na_SatPaste_meq ),
                new SoilTestFormatColumnHeader( "Saturation Paste %", SoilTestDBColumn.NotImported ),
            });
        }
    }
}
