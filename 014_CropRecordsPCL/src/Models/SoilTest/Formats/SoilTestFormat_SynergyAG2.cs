/*
 * Describes one spreadsheet layout for soil test imports. Each expected header label is paired
 * with the soil test database column its values go to, or with NotImported when no column is
 * named. The class keeps no state of its own. Its constructor fills the inherited ImportType and
 * header list through the SoilTestFormat base, so everything this format contributes is fixed at
 * construction. Of the 118 header entries, 30 name a real target column: Id, Barcode, Field Name,
 * Soil Texture, and one value column for each of 26 analytes. Every _Min and _Max companion and
 * all farmer, crop and plan fields map to NotImported.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Declares nothing but a constructor, so any reading, matching or storing of rows is left to
    /// SoilTestFormat. SoilTestFormat_SynergyAG3 is built the same way with a shorter list. That
    /// list repeats the first 97 entries here label for label and column for column, then departs
    /// only at the end. Each class builds its own array, so editing an entry here leaves the other
    /// layout unchanged.
    /// </summary>
    public class SoilTestFormat_SynergyAG2 : SoilTestFormat
    {
        /// <summary>
        /// Takes no arguments and makes two calls into the base: it names the format first, then
        /// hands over the header array. Nothing here checks the array. A repeated label, or two
        /// labels for the same nutrient spelt differently, is passed to SetColumnHeaders as
        /// written, and how such entries are treated is decided by that base method. The array and
        /// its header objects are created anew on every construction.
        /// </summary>
        public SoilTestFormat_SynergyAG2()
        {
            // Stores SynergyAG2 in the inherited ImportType member. Apart from the header list,
            // this string is the only thing in the class that tells it apart from its sibling,
            // which sets SynergyAG3.
            ImportType = "SynergyAG2";
            
            // Entries follow a fixed shape. After the 19 descriptive fields, each analyte appears
            // as a value header followed by the same label with _Min and _Max appended, and only
            // the value header names a database column. For example, Zinc (M3) goes to Zn_UNK_ppm,
            // while Zinc (M3)_Min and Zinc (M3)_Max go to NotImported. The final seven triples
            // list nutrients under other spellings: Sulfur (M3) beside the mapped Sulphur (M3),
            // Calcium-(exch.) beside the mapped Calcium (-exch.), Magensium-(exch.), three percent
            // labels and Total Sulfur. All 21 of those entries map to NotImported.
            SetColumnHeaders(new SoilTestFormatColumnHeader[]
            {     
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
new SoilTestFormatColumnHeader("Field Region",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("GPS",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Soil Texture",SoilTestDBColumn.Texture_UNK_Class),
new SoilTestFormatColumnHeader("Crop",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Target Yield",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Target Yield Unit",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("ActualNeed",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("SoilCorrectionPlan",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Answers",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("pH (water)",SoilTestDBColumn.pH_1to1Water_pH),	
new SoilTestFormatColumnHeader("pH (water)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("pH (water)_Max",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Organic matter",SoilTestDBColumn.OM_UNK_Percent),	
new SoilTestFormatColumnHeader("Organic matter_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Organic matter_Max",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Cation Exchange Capacity",SoilTestDBColumn.CEC_UNK_meq),	
new SoilTestFormatColumnHeader("Cation Exchange Capacity_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Cation Exchange Capacity_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Phosphorus (Olsen)",SoilTestDBColumn.P_Olsen_ppm),	
new SoilTestFormatColumnHeader("Phosphorus (Olsen)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Phosphorus (Olsen)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Phosphorus (Bray-1)",SoilTestDBColumn.P_Bray1_ppm),	
new SoilTestFormatColumnHeader("Phosphorus (Bray-1)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Phosphorus (Bray-1)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Potassium-(exch.)",SoilTestDBColumn.K_UNK_ppm),	
new SoilTestFormatColumnHeader("Potassium-(exch.)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Potassium-(exch.)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Magnesium (-exch.)",SoilTestDBColumn.Mg_UNK_ppm),	
new SoilTestFormatColumnHeader("Magnesium (-exch.)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Magnesium (-exch.)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Calcium (-exch.)",SoilTestDBColumn.Ca_UNK_ppm),	
new SoilTestFormatColumnHeader("Calcium (-exch.)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Calcium (-exch.)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Sulphur (M3)",SoilTestDBColumn.S_UNK_ppm),	
new SoilTestFormatColumnHeader("Sulphur (M3)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Sulphur (M3)_Max",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% K of CEC",SoilTestDBColumn.BaseSatK_UNK_Percent),	
new SoilTestFormatColumnHeader("% K of CEC_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% K of CEC_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("% Mg of CEC",SoilTestDBColumn.BaseSatMg_UNK_Percent),	
new SoilTestFormatColumnHeader("% Mg of CEC_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Mg of CEC_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("% Ca of CEC",SoilTestDBColumn.BaseSatCa_UNK_Percent),	
new SoilTestFormatColumnHeader("% Ca of CEC_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Ca of CEC_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Zinc (M3)",SoilTestDBColumn.Zn_UNK_ppm),	
new SoilTestFormatColumnHeader("Zinc (M3)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Zinc (M3)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Iron (M3)",SoilTestDBColumn.Fe_UNK_ppm),	
new SoilTestFormatColumnHeader("Iron (M3)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Iron (M3)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Copper (M3)",SoilTestDBColumn.Cu_UNK_ppm),	
new SoilTestFormatColumnHeader("Copper (M3)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Copper (M3)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Boron (hot water)",SoilTestDBColumn.B_UNK_ppm),	
new SoilTestFormatColumnHeader("Boron (hot water)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Boron (hot water)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Aluminium (M3)",SoilTestDBColumn.Al_UNK_ppm),	
new SoilTestFormatColumnHeader("Aluminium (M3)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Aluminium (M3)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Manganese (1M HCL)",SoilTestDBColumn.Mn_UNK_ppm),
new SoilTestFormatColumnHeader("Manganese (1M HCL)_Min",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Manganese (1M HCL)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Total Nitrogen",SoilTestDBColumn.NO3_UNK_ppm),	
new SoilTestFormatColumnHeader("Total Nitrogen_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Nitrogen_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Silt",SoilTestDBColumn.Silt_UNK_Percent),	
new SoilTestFormatColumnHeader("Silt_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Silt_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Clay",SoilTestDBColumn.Clay_UNK_Percent),	
new SoilTestFormatColumnHeader("Clay_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Clay_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Sand",SoilTestDBColumn.Sand_UNK_Percent),	
new SoilTestFormatColumnHeader("Sand_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Sand_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Total Cobalt",SoilTestDBColumn.Co_UNK_ppm),	
new SoilTestFormatColumnHeader("Total Cobalt_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Cobalt_Max",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Chromium",SoilTestDBColumn.Cr_UNK_ppm),	
new SoilTestFormatColumnHeader("Total Chromium_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Chromium_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Total Nickel",SoilTestDBColumn.Ni_UNK_ppm),	
new SoilTestFormatColumnHeader("Total Nickel_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Nickel_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Total Lead",SoilTestDBColumn.Pb_UNK_ppm),	
new SoilTestFormatColumnHeader("Total Lead_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Lead_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Sulfur (M3)",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Sulfur (M3)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Sulfur (M3)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Magensium-(exch.)",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Magensium-(exch.)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Magensium-(exch.)_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("Calcium-(exch.)",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Calcium-(exch.)_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Calcium-(exch.)_Max",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Potassium",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Potassium_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Potassium_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("% Magnesium",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Magnesium_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Magnesium_Max",SoilTestDBColumn.NotImported),
new SoilTestFormatColumnHeader("% Calcium",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Calcium_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("% Calcium_Max",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Sulfur",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Sulfur_Min",SoilTestDBColumn.NotImported),	
new SoilTestFormatColumnHeader("Total Sulfur_Max",SoilTestDBColumn.NotImported)



            });
        }

       
    }
}
