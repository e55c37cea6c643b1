/*
 * Describes the SynergyAG soil test export as a fixed list pairing each header text with a
 * database column. The constructor sets ImportType and passes the list to SetColumnHeaders in one
 * call. Most result headers come in threes: the measured value, then the same label with "_Min"
 * and then "_Max" appended, and only the first of each three is imported. Of the 72 headers, 23
 * map to a column and 49 map to NotImported.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Identity comes from three headers: "Id" goes to SampleID, "Barcode" to LabNumber and "Field
    /// Name" to SampleName. None of the SGS formats in this document fills SampleID.
    /// </summary>
    public class SoilTestFormat_SynergyAG : SoilTestFormat
    {

        /// <summary>
        /// Parameterless, so every instance holds the same header list. ExactNumberOfColumns is not
        /// set here, which leaves it at the base type's value.
        /// </summary>
        public SoilTestFormat_SynergyAG()
        {
            // The fifteen leading headers describe the farm, field and crop. Only "Id", "Barcode",
            // "Field Name" and "Soil Texture" among them are imported. Farmer name, surname and
            // phone, field size, city and country, GPS, crop, and target yield with its unit are
            // all paired with NotImported.
            ImportType = "SynergyAG";
            // Each "_Min" and "_Max" header is paired with NotImported, so a row keeps its
            // measured value but not the range reported beside it. For example, "K-exch" fills
            // K_UNK_ppm while "K-exch_Min" and "K-exch_Max" are skipped. The nineteen value
            // headers include "Total Nitrogen", which fills the NO3 ppm column, and "Total
            // Sulfur", which fills S in ppm. The micronutrients labelled (M3), namely zinc, iron,
            // copper and aluminium, go to columns with an unknown method, as does "Boron (hot
            // water)" into B_UNK_ppm. "Soil Texture" fills the texture class column.
            SetColumnHeaders(
                new[]{
                    new SoilTestFormatColumnHeader("Id",SoilTestDBColumn.SampleID),
                    new SoilTestFormatColumnHeader("Barcode",SoilTestDBColumn.LabNumber),
                    new SoilTestFormatColumnHeader("Creation Date",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Farmer Name",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Farmer Surname",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Farmer Phone",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Field Name",SoilTestDBColumn.SampleName),
                    new SoilTestFormatColumnHeader("Field Size",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Field City",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Field Country",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("GPS",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Soil Texture",SoilTestDBColumn.Texture_UNK_Class),
                    new SoilTestFormatColumnHeader("Crop",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Target Yield",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Target Yield Unit",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("pH (water)",SoilTestDBColumn.pH_1to1Water_pH),
                    new SoilTestFormatColumnHeader("pH (water)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("pH (water)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Organic matter",SoilTestDBColumn.OM_UNK_Percent),
                    new SoilTestFormatColumnHeader("Organic matter_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Organic matter_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("cation exchange capacity",SoilTestDBColumn.CEC_UNK_meq),
                    new SoilTestFormatColumnHeader("cation exchange capacity_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("cation exchange capacity_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("P (Olsen)",SoilTestDBColumn.P_Olsen_ppm),
                    new SoilTestFormatColumnHeader("P (Olsen)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("P (Olsen)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("P (Bray-1)",SoilTestDBColumn.P_Bray1_ppm),
                    new SoilTestFormatColumnHeader("P (Bray-1)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("P (Bray-1)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("K-exch",SoilTestDBColumn.K_UNK_ppm),
                    new SoilTestFormatColumnHeader("K-exch_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("K-exch_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Mg-exch",SoilTestDBColumn.Mg_UNK_ppm),
                    new SoilTestFormatColumnHeader("Mg-exch_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Mg-exch_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Ca-exch",SoilTestDBColumn.Ca_UNK_ppm),
                    new SoilTestFormatColumnHeader("Ca-exch_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Ca-exch_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("% K of CEC",SoilTestDBColumn.BaseSatK_UNK_Percent),
                    new SoilTestFormatColumnHeader("% K of CEC_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("% K of CEC_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("% Mg of CEC",SoilTestDBColumn.BaseSatMg_UNK_Percent),
                    new SoilTestFormatColumnHeader("% Mg of CEC_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("% Mg of CEC_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("% Ca of CEC",SoilTestDBColumn.BaseSatCa_UNK_Percent),
                    new SoilTestFormatColumnHeader("% Ca of CEC_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("% Ca of CEC_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Boron (hot water)",SoilTestDBColumn.B_UNK_ppm),
                    new SoilTestFormatColumnHeader("Boron (hot water)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Boron (hot water)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Zinc (M3)",SoilTestDBColumn.Zn_UNK_ppm),
                    new SoilTestFormatColumnHeader("Zinc (M3)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Zinc (M3)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Iron (M3)",SoilTestDBColumn.Fe_UNK_ppm),
                    new SoilTestFormatColumnHeader("Iron (M3)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Iron (M3)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Copper (M3)",SoilTestDBColumn.Cu_UNK_ppm),
                    new SoilTestFormatColumnHeader("Copper (M3)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Copper (M3)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Aluminium (M3)",SoilTestDBColumn.Al_UNK_ppm),
                    new SoilTestFormatColumnHeader("Aluminium (M3)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Aluminium (M3)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Mn (extrac. Mn)",SoilTestDBColumn.Mn_UNK_ppm),
                    new SoilTestFormatColumnHeader("Mn (extrac. Mn)_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Mn (extrac. Mn)_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Total Nitrogen",SoilTestDBColumn.NO3_UNK_ppm),
                    new SoilTestFormatColumnHeader("Total Nitrogen_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Total Nitrogen_Max",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Total Sulfur",SoilTestDBColumn.S_UNK_ppm),
                    new SoilTestFormatColumnHeader("Total Sulfur_Min",SoilTestDBColumn.NotImported),
                    new SoilTestFormatColumnHeader("Total Sulfur_Max",SoilTestDBColumn.NotImported)
                }
            );
        }
    }
}
