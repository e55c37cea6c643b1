/*
 * Defines a second header layout for the same import mechanism. Again each expected label is
 * paired with a soil test database column or NotImported, and all the work is done once in the
 * constructor through the inherited ImportType and SetColumnHeaders. The first 97 entries match
 * SoilTestFormat_SynergyAG2 exactly, both in label and in target column. After them, this layout
 * ends with two single headers, Nitrate lb/ac and EC dS/m, rather than that sibling's seven
 * NotImported triples of alternate spellings. That gives 99 entries, of which 32 name a real
 * column.
 */
namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Like its sibling, it declares only a constructor, so the base class alone decides how these
    /// 99 label and column pairs are applied to an input file. Because each class builds its own
    /// array, changing an entry here alters only this layout and leaves SynergyAG2 as it is.
    /// </summary>
    public class SoilTestFormat_SynergyAG3 : SoilTestFormat
    {
        /// <summary>
        /// Takes no arguments and builds the header array inline, so each instance receives freshly
        /// created header objects. The order is the same as in the sibling: ImportType is assigned
        /// first, then the headers are registered. Nothing here checks the array for repeated
        /// labels before it reaches SetColumnHeaders.
        /// </summary>
        public SoilTestFormat_SynergyAG3()
        {
            // Stores SynergyAG3 in the inherited ImportType member. Beside the header list, this
            // string is what separates the class from the SynergyAG2 layout, whose first 97
            // headers it shares.
            ImportType = "SynergyAG3";
            
            // The closing pair breaks the triple pattern used above. Nitrate lb/ac maps to
            // NO3_UNK_lbs and EC dS/m maps to EC_UNK_UNK, and neither has _Min or _Max companions.
            // Nitrate lb/ac targets a different column from Total Nitrogen, which goes to
            // NO3_UNK_ppm, so the two labels feed separate database columns. Every other analyte
            // still follows the value, _Min, _Max shape with only the value header mapped; for
            // example, Total Lead goes to Pb_UNK_ppm, while Total Lead_Min and Total Lead_Max go
            // to NotImported.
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
new SoilTestFormatColumnHeader("Nitrate lb/ac",SoilTestDBColumn.NO3_UNK_lbs),	
new SoilTestFormatColumnHeader("EC dS/m", SoilTestDBColumn.EC_UNK_UNK)	

            });
        }

       
    }
}
