/*
 * Maps the Midwest Laboratories result layout onto SoilTestDBColumn fields: the constructor sets
 * ImportType "MidwestLaboratories" and registers each heading with its target field. Unlike the
 * Harris and EvdaRa formats, it takes a sampling date from Date and a lab number from Lab Number.
 * Its Sample ID heading is stored as SampleName, whereas the EvdaRa layouts send a heading of the
 * same text to SampleID.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    public class SoilTestFormat_MidwestLaboratories : SoilTestFormat {
        /// <summary>
        /// Configures the instance completely; the class declares nothing else.
        /// </summary>
        public SoilTestFormat_MidwestLaboratories() {
            ImportType = "MidwestLaboratories";
            // NO3 fills the pounds nitrate field, not the ppm one, and Sub soil 1 fills its
            // subsoil counterpart, while Sub Soil 2 is dropped. Bicarb goes to P_Olsen_ppm, and P1
            // and P2 go to the two Bray fields. SAR is imported, but its Na, Mg and Ca component
            // columns and hMeq are not.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new("Report Num", SoilTestDBColumn.NotImported),
                new("Date", SoilTestDBColumn.SamplingDate),
                new("Account", SoilTestDBColumn.NotImported),
                new("Identification", SoilTestDBColumn.NotImported),
                new("Submittal Number", SoilTestDBColumn.NotImported),
                new("Sample ID", SoilTestDBColumn.SampleName),
                new("Lab Number", SoilTestDBColumn.LabNumber),
                new("OM", SoilTestDBColumn.OM_UNK_Percent),
                new("ENR", SoilTestDBColumn.EstNRelease_UNK_UNK),
                new("P1", SoilTestDBColumn.P_Bray1_ppm),
                new("P2", SoilTestDBColumn.P_Bray2_ppm),
                new("K", SoilTestDBColumn.K_UNK_ppm),
                new("Mg", SoilTestDBColumn.Mg_UNK_ppm),
                new("Ca", SoilTestDBColumn.Ca_UNK_ppm),
                new("Na", SoilTestDBColumn.Na_UNK_ppm),
                new("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new("BpH", SoilTestDBColumn.pH_Buffer_pH),
                new("hMeq", SoilTestDBColumn.NotImported),
                new("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new("Percent K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new("Percent Mg", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new("Percent Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new("Percent H", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new("Percent Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new("NO3", SoilTestDBColumn.NO3_UNK_lbs),
                new("S", SoilTestDBColumn.S_UNK_ppm),
                new("Zn", SoilTestDBColumn.Zn_UNK_ppm),
                new("Mn", SoilTestDBColumn.Mn_UNK_ppm),
                new("Fe", SoilTestDBColumn.Fe_UNK_ppm),
                new("Cu", SoilTestDBColumn.Cu_UNK_ppm),
                new("B", SoilTestDBColumn.B_UNK_ppm),
                new("Sol Salts", SoilTestDBColumn.EC_UNK_UNK),
                new("Cl", SoilTestDBColumn.Cl_UNK_ppm),
                new("Moly", SoilTestDBColumn.Mo_UNK_ppm),
                new("Bicarb", SoilTestDBColumn.P_Olsen_ppm),
                new("Excess Lime", SoilTestDBColumn.ExcessLime_UNK_Rating),
                new("Sub soil 1", SoilTestDBColumn.NO3_UNK_lbs__Subsoil),
                new("Sub Soil 2", SoilTestDBColumn.NotImported),
                new("TKN_PPM", SoilTestDBColumn.TKN_Kjeldahl_ppm),
                new("NH4", SoilTestDBColumn.NH4_UNK_ppm),
                new("SAR", SoilTestDBColumn.SAR_UNK_Ratio),
                new("SAR_NA", SoilTestDBColumn.NotImported),
                new("SAR_MG", SoilTestDBColumn.NotImported),
                new("SAR_CA", SoilTestDBColumn.NotImported)

            });
        }
    } //End of Class

}   //End of Namespace
