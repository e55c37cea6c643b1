/*
 * Maps the Harris soil test spreadsheet layout onto SoilTestDBColumn fields through a single
 * constructor that sets the import key and passes the full heading list to SetColumnHeaders. The
 * layout is wide: the leading report, dealer, crop and grower columns are named but not imported,
 * apart from the client sample ID. The three-depth profile columns for nitrate, ammonium, chloride
 * and sulfur are skipped as well. What remains are the surface analyses, base saturations,
 * texture, a block of meq/L cation values and SAR.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Derives from SoilTestFormat and adds no members of its own. Unlike the two EvdaRa classes,
    /// it uses an ImportType that no other of these format classes sets, so the key alone
    /// identifies this layout.
    /// </summary>
    public class SoilTestFormat_Harris : SoilTestFormat {
        /// <summary>
        /// All configuration happens here, in two steps: the import key, then the heading map.
        /// </summary>
        public SoilTestFormat_Harris() {
            ImportType = "Harris";
            // Of the first 33 headings only Client Sample ID is imported, as SampleName. Date
            // Reported, Laboratory Sample Number and Field ID are dropped, so Harris records get
            // no sampling date or lab number from this map. N ppm and Ammonium ppm go to the
            // generic nitrate and ammonium ppm fields, while the later NO3 ppm and NH4 ppm in the
            // ion block are not imported. The separate EC and Saturation % columns are not
            // imported either, so salinity comes only from Soluble Salts. The meq/L cations fill
            // _meq fields that are distinct from the ppm and percent-saturation ones.
            SetColumnHeaders(new SoilTestFormatColumnHeader[] {
                new("Report Type", SoilTestDBColumn.NotImported),
                new("Reporting Method", SoilTestDBColumn.NotImported),
                new("Unused", SoilTestDBColumn.NotImported),
                new("Dealer Account Number", SoilTestDBColumn.NotImported),
                new("Dealer Name", SoilTestDBColumn.NotImported),
                new("Dealer Address", SoilTestDBColumn.NotImported),
                new("Dealer City", SoilTestDBColumn.NotImported),
                new("Dealer State", SoilTestDBColumn.NotImported),
                new("Dealer Zip Code", SoilTestDBColumn.NotImported),
                new("Dealer PO Box", SoilTestDBColumn.NotImported),
                new("Unit Code", SoilTestDBColumn.NotImported),
                new("Previous Crop Factor", SoilTestDBColumn.NotImported),
                new("Crop Code", SoilTestDBColumn.NotImported),
                new("Date Reported", SoilTestDBColumn.NotImported),
                new("Laboratory Turnaround time", SoilTestDBColumn.NotImported),
                new("Information Sheet Number", SoilTestDBColumn.NotImported),
                new("Laboratory Sample Number", SoilTestDBColumn.NotImported),
                new("Laboratory ID", SoilTestDBColumn.NotImported),
                new("Client Sample ID", SoilTestDBColumn.SampleName),
                new("Field ID", SoilTestDBColumn.NotImported),
                new("Crop Name", SoilTestDBColumn.NotImported),
                new("Desired Yield", SoilTestDBColumn.NotImported),
                new("Desired Yield Units", SoilTestDBColumn.NotImported),
                new("Crop Variety", SoilTestDBColumn.NotImported),
                new("Plant Population", SoilTestDBColumn.NotImported),
                new("Previous Crop Name", SoilTestDBColumn.NotImported),
                new("Number of Acres", SoilTestDBColumn.NotImported),
                new("Tillage Type Code", SoilTestDBColumn.NotImported),
                new("Grower Name", SoilTestDBColumn.NotImported),
                new("Grower Address", SoilTestDBColumn.NotImported),
                new("Grower City", SoilTestDBColumn.NotImported),
                new("Grower State", SoilTestDBColumn.NotImported),
                new("Grower Zip", SoilTestDBColumn.NotImported),
                new("% OM", SoilTestDBColumn.OM_UNK_Percent),
                new("N ppm", SoilTestDBColumn.NO3_UNK_ppm),
                new("Bray 1 P ppm", SoilTestDBColumn.P_Bray1_ppm),
                new("K ppm", SoilTestDBColumn.K_UNK_ppm),
                new("Mg ppm", SoilTestDBColumn.Mg_UNK_ppm),
                new("Ca ppm", SoilTestDBColumn.Ca_UNK_ppm),
                new("S ppm", SoilTestDBColumn.S_UNK_ppm),
                new("Zn ppm", SoilTestDBColumn.Zn_UNK_ppm),
                new("MN ppm", SoilTestDBColumn.Mn_UNK_ppm),
                new("Cu ppm", SoilTestDBColumn.Cu_UNK_ppm),
                new("Fe ppm", SoilTestDBColumn.Fe_UNK_ppm),
                new("B ppm", SoilTestDBColumn.B_UNK_ppm),
                new("pH", SoilTestDBColumn.pH_1to1Water_pH),
                new("Buffer pH", SoilTestDBColumn.pH_Buffer_pH),
                new("Excess lime Code", SoilTestDBColumn.ExcessLime_UNK_Rating),
                new("Soluble Salts", SoilTestDBColumn.EC_UNK_UNK),
                new("Na ppm", SoilTestDBColumn.Na_UNK_ppm),
                new("% K", SoilTestDBColumn.BaseSatK_UNK_Percent),
                new("% MG", SoilTestDBColumn.BaseSatMg_UNK_Percent),
                new("% Ca", SoilTestDBColumn.BaseSatCa_UNK_Percent),
                new("%  Na", SoilTestDBColumn.BaseSatNa_UNK_Percent),
                new("% H", SoilTestDBColumn.BaseSatH_UNK_Percent),
                new("CEC", SoilTestDBColumn.CEC_UNK_meq),
                new("Ammonium ppm", SoilTestDBColumn.NH4_UNK_ppm),
                new("Cl ppm", SoilTestDBColumn.Cl_UNK_ppm),
                new("Bray 2 P ppm", SoilTestDBColumn.P_Bray2_ppm),
                new("Profile Nitrate Depth 1 ppm", SoilTestDBColumn.NotImported),
                new("Profile Nitrate Depth 2 ppm", SoilTestDBColumn.NotImported),
                new("Profile Nitrate Depth 3 ppm", SoilTestDBColumn.NotImported),
                new("Profile Ammonium Depth 1 ppm", SoilTestDBColumn.NotImported),
                new("Profile Ammonium Depth 2 ppm", SoilTestDBColumn.NotImported),
                new("Profile Ammonium Depth 3 ppm", SoilTestDBColumn.NotImported),
                new("Profile Chloride Depth 1 ppm", SoilTestDBColumn.NotImported),
                new("Profile Chloride Depth 2 ppm", SoilTestDBColumn.NotImported),
                new("Profile Chloride Depth 3 ppm", SoilTestDBColumn.NotImported),
                new("Profile Sulfur Depth 1 ppm", SoilTestDBColumn.NotImported),
                new("Profile Sulfur Depth 2 ppm", SoilTestDBColumn.NotImported),
                new("Profile Sulfur Depth 3 ppm", SoilTestDBColumn.NotImported),
                new("% Sand", SoilTestDBColumn.Sand_UNK_Percent),
                new("% Silt", SoilTestDBColumn.Silt_UNK_Percent),
                new("% Clay", SoilTestDBColumn.Clay_UNK_Percent),
                new("Texture", SoilTestDBColumn.Texture_UNK_Class),
                new("EC", SoilTestDBColumn.NotImported),
                new("Saturation %", SoilTestDBColumn.NotImported),
                new("Na Meq/L", SoilTestDBColumn.Na_UNK_meq),
                new("Ca Meq/L", SoilTestDBColumn.Ca_UNK_meq),
                new("Mg Meq/L", SoilTestDBColumn.Mg_UNK_meq),
                new("K Meq/L", SoilTestDBColumn.K_UNK_meq),
                new("NH4 ppm", SoilTestDBColumn.NotImported),
                new("NO3 ppm", SoilTestDBColumn.NotImported),
                new("PO4 ppm", SoilTestDBColumn.NotImported),
                new("HCO3 ppm", SoilTestDBColumn.NotImported),
                new("SO4 ppm", SoilTestDBColumn.NotImported),
                new("Cl ppm", SoilTestDBColumn.Cl_UNK_ppm),
                new("BO3 ppm", SoilTestDBColumn.NotImported),
                new("SAR", SoilTestDBColumn.SAR_UNK_Ratio)
            });
        }
    } //End of Class

}   //End of Namespace
