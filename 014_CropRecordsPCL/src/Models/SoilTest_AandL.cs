using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Column layouts for the soil test result files from one lab. Each layout is an array of
    /// header names, each paired with the database field it imports into or with NotImported. The
    /// methods share no state, and each call builds a fresh array, so a caller may change the array
    /// it gets without affecting later calls or the other layouts.
    /// </summary>
    public static class SoilTest_AandL
    {
        /// <summary>
        /// The general layout lists every header the lab's files have been seen to carry, including
        /// alternate spellings of the same value. Every grower, farm, field, report and date column
        /// is NotImported. The only identity values taken from the file are the sample name, the
        /// sample depth and the lab number. Two target fields each have two sources: p_3 and bicarb
        /// both map to P_Olsen_ppm, and AL_M3 and al both map to Al_UNK_ppm. A file holding both
        /// headers of a pair therefore feeds the same field twice. Nearby saturation headers are
        /// easy to mix up. perpRate maps to P_UNK_Percent while ppercentSaturation maps to
        /// PSaturation_UNK_Percent. peral maps to BaseSatAl_UNK_Percent while peralRate maps to
        /// AlSaturation_UNK_Percent. The units column is the only one mapped to TestUnits, so it
        /// says whether the results are in pounds per acre or ppm. Every rating column,
        /// recommendation column, crop column, extra field and test column is kept only so that it
        /// is recognised and skipped.
        /// </summary>
        public static SoilTestFormatColumnHeader[] GetHeaders()
        {
            // Entries run in the order of the lab's file layout. Adding a header means adding one
            // entry here. Mapping it to a real field rather than NotImported is what makes it
            // imported.
            return new SoilTestFormatColumnHeader[]
            {
                new SoilTestFormatColumnHeader("client_id",SoilTestDBColumn.NotImported)        ,//client id growerDataProfileKey
                new SoilTestFormatColumnHeader("custNo",SoilTestDBColumn.NotImported),//custNo length 15 growerDataProfileKey
                new SoilTestFormatColumnHeader("grower_id",SoilTestDBColumn.NotImported),//Grower ID growerDataProfileKey
                new SoilTestFormatColumnHeader("growerCode",SoilTestDBColumn.NotImported),//GrowerCode length 15 growerDataProfileKey
                new SoilTestFormatColumnHeader("grow_name",SoilTestDBColumn.NotImported),//Grower Name growerDataProfileKey
                new SoilTestFormatColumnHeader("growerName",SoilTestDBColumn.NotImported),//growerName length 60 growerDataProfileKey
                new SoilTestFormatColumnHeader("farm_id",SoilTestDBColumn.NotImported),//Farm ID farmReference
                new SoilTestFormatColumnHeader("farm",SoilTestDBColumn.NotImported),//Farm = Farm+Field farmReference
                new SoilTestFormatColumnHeader("field_id",SoilTestDBColumn.NotImported),//Field ID fieldReference
                new SoilTestFormatColumnHeader("field",SoilTestDBColumn.NotImported),//Field = 999 fieldReference
                new SoilTestFormatColumnHeader("report_no",SoilTestDBColumn.NotImported),//Report NO. soilTestKey
                new SoilTestFormatColumnHeader("sample_id",SoilTestDBColumn.SampleName),//Sample Name soilTestSampleKey
                new SoilTestFormatColumnHeader("DEPTHINC",SoilTestDBColumn.SampleDepth),//DEPTHINC (semicolon delimited list of depth increments for each sample) soilTestSampleKey
                new SoilTestFormatColumnHeader("SUBFIELDID",SoilTestDBColumn.NotImported),//SubfieldID fieldReference
                new SoilTestFormatColumnHeader("LEGALLANDD",SoilTestDBColumn.NotImported),//Legal land description field extended description
                new SoilTestFormatColumnHeader("rptdate",SoilTestDBColumn.NotImported),// Date of Test ddmmyy soilTestKey
                new SoilTestFormatColumnHeader("reportDate",SoilTestDBColumn.NotImported),// Date of Test yyyymmdd soilTestKey
                new SoilTestFormatColumnHeader("LABNO",SoilTestDBColumn.LabNumber),//Lab No.
                new SoilTestFormatColumnHeader("OM",SoilTestDBColumn.OM_UNK_Percent),//Humus %
                new SoilTestFormatColumnHeader("CEC",SoilTestDBColumn.CEC_UNK_meq),//Cation exchange capacity meq/100 g soil^
                new SoilTestFormatColumnHeader("PH",SoilTestDBColumn.pH_1to1Water_pH),// pH in H2O 
                new SoilTestFormatColumnHeader("BUFFER",SoilTestDBColumn.pH_Buffer_pH),// Buffer pH 
                new SoilTestFormatColumnHeader("SALT",SoilTestDBColumn.EC_UNK_UNK),//Salt meq/100 g soil (1:2 H2O) (dS/m on a 1:5 analysis) 
                new SoilTestFormatColumnHeader("units",SoilTestDBColumn.TestUnits),//Lbs/Acre or ppm nonResult           
                new SoilTestFormatColumnHeader("p_1",SoilTestDBColumn.P_Bray1_ppm),//Phos (P1) 
                new SoilTestFormatColumnHeader("p_2",SoilTestDBColumn.NotImported),//Phos (P2) nonResult
                new SoilTestFormatColumnHeader("p_3",SoilTestDBColumn.P_Olsen_ppm),//Phos (P3) 
                new SoilTestFormatColumnHeader("bicarb",SoilTestDBColumn.P_Olsen_ppm),//Bicarb (P)
                new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),//Potassium 
                new SoilTestFormatColumnHeader("CA",SoilTestDBColumn.Ca_UNK_ppm),//Calcium 
                new SoilTestFormatColumnHeader("MG",SoilTestDBColumn.Mg_UNK_ppm),//Magnesium 
                new SoilTestFormatColumnHeader("S",SoilTestDBColumn.S_UNK_ppm),//Sulfur 
                new SoilTestFormatColumnHeader("NA",SoilTestDBColumn.Na_UNK_ppm),//Sodium 
                new SoilTestFormatColumnHeader("ZN",SoilTestDBColumn.Zn_UNK_ppm),//Zinc 
                new SoilTestFormatColumnHeader("MN",SoilTestDBColumn.Mn_UNK_ppm),//Manganese 
                new SoilTestFormatColumnHeader("FE",SoilTestDBColumn.Fe_UNK_ppm),//Iron 
                new SoilTestFormatColumnHeader("CU",SoilTestDBColumn.Cu_UNK_ppm),//Copper 
                new SoilTestFormatColumnHeader("B",SoilTestDBColumn.B_UNK_ppm),//Boron 
                new SoilTestFormatColumnHeader("NO3N",SoilTestDBColumn.NO3_UNK_ppm),//Nitrate mgNO3/Kg Soil (Units of ppm N) 
                new SoilTestFormatColumnHeader("NH3N",SoilTestDBColumn.NotImported),//Ammonia nonResult
                new SoilTestFormatColumnHeader("CL",SoilTestDBColumn.Cl_UNK_ppm),//Chloride 
                new SoilTestFormatColumnHeader("AL_M3",SoilTestDBColumn.Al_UNK_ppm),//Aluminum   / Aluminum M3 
                new SoilTestFormatColumnHeader("al",SoilTestDBColumn.Al_UNK_ppm),//Aluminum
                new SoilTestFormatColumnHeader("MO",SoilTestDBColumn.Mo_UNK_ppm),//Molybdenum 
                new SoilTestFormatColumnHeader("OM_RATE",SoilTestDBColumn.NotImported),//Humus Rating nonResult
                new SoilTestFormatColumnHeader("CEC_RATE",SoilTestDBColumn.NotImported),//Cation Exchange Capacity Rating nonResult
                new SoilTestFormatColumnHeader("PH_RATE",SoilTestDBColumn.NotImported),//pH Rating
                new SoilTestFormatColumnHeader("SALT_RATE",SoilTestDBColumn.NotImported),//Salt Rating nonResult
                new SoilTestFormatColumnHeader("p_1_rate",SoilTestDBColumn.NotImported),//Phos (P1) Rating nonResult
                new SoilTestFormatColumnHeader("p_2_rate",SoilTestDBColumn.NotImported),//Phos (P2) Rating nonResult
                new SoilTestFormatColumnHeader("p_3_rate",SoilTestDBColumn.NotImported),//Phos (P3)  Rating nonResult
                new SoilTestFormatColumnHeader("bicarbRate",SoilTestDBColumn.NotImported),//Bicarb (P) Rating nonResult
                new SoilTestFormatColumnHeader("K_RATE",SoilTestDBColumn.NotImported),//Potassium Rating nonResult
                new SoilTestFormatColumnHeader("CA_RATE",SoilTestDBColumn.NotImported),//Calcium Rating nonResult
                new SoilTestFormatColumnHeader("MG_RATE",SoilTestDBColumn.NotImported),//Magnesium Rating nonResult
                new SoilTestFormatColumnHeader("S_RATE",SoilTestDBColumn.NotImported),//Sulfur Rating nonResult
                new SoilTestFormatColumnHeader("NA_RATE",SoilTestDBColumn.NotImported),//Sodium Rating nonResult
                new SoilTestFormatColumnHeader("ZN_RATE",SoilTestDBColumn.NotImported),//Zinc Rating nonResult
                new SoilTestFormatColumnHeader("MN_RATE",SoilTestDBColumn.NotImported),//Manganese Rating nonResult
                new SoilTestFormatColumnHeader("FE_RATE",SoilTestDBColumn.NotImported),//Iron Rating nonResult
                new SoilTestFormatColumnHeader("CU_RATE",SoilTestDBColumn.NotImported),//Copper Rating nonResult
                new SoilTestFormatColumnHeader("B_RATE",SoilTestDBColumn.NotImported),//Boron Rating nonResult
                new SoilTestFormatColumnHeader("NO3N_RATE",SoilTestDBColumn.NotImported),//Nitrate Rating nonResult
                new SoilTestFormatColumnHeader("NH3_RATE",SoilTestDBColumn.NotImported),//Ammonia Rating nonResult
                new SoilTestFormatColumnHeader("nh3nRate",SoilTestDBColumn.NotImported),//Ammonia Rating nonResult
                new SoilTestFormatColumnHeader("CL_RATE",SoilTestDBColumn.NotImported),// Chloride Rating nonResult
                new SoilTestFormatColumnHeader("AL_M3_RATE",SoilTestDBColumn.NotImported),//Alum M3 Rating nonResult
                new SoilTestFormatColumnHeader("MO_RATE",SoilTestDBColumn.NotImported),//Molybdenum Rating nonResult
                new SoilTestFormatColumnHeader("ENR",SoilTestDBColumn.EstNRelease_UNK_UNK),//Estimated N Release*^        
                new SoilTestFormatColumnHeader("k_percent",SoilTestDBColumn.BaseSatK_UNK_Percent),//K %*
                new SoilTestFormatColumnHeader("mg_percent",SoilTestDBColumn.BaseSatMg_UNK_Percent),//Mg %*
                new SoilTestFormatColumnHeader("ca_percent",SoilTestDBColumn.BaseSatCa_UNK_Percent),//Ca %*
                new SoilTestFormatColumnHeader("na_percent",SoilTestDBColumn.BaseSatNa_UNK_Percent),//Na %*
                new SoilTestFormatColumnHeader("h_percent",SoilTestDBColumn.BaseSatH_UNK_Percent),// H %*
                new SoilTestFormatColumnHeader("ex_alpha_1",SoilTestDBColumn.NotImported),//Extra Field 1 nonResult
                new SoilTestFormatColumnHeader("ex_alpha_2",SoilTestDBColumn.NotImported),//Extra Field 2 nonResult
                new SoilTestFormatColumnHeader("ex_num_1",SoilTestDBColumn.NotImported),//Extra Field 3 nonResult
                new SoilTestFormatColumnHeader("ex_num_2",SoilTestDBColumn.NotImported),//Extra Field 4 nonResult
                new SoilTestFormatColumnHeader("prev_crop1",SoilTestDBColumn.NotImported),//Sample one Previous crop nonResult
                new SoilTestFormatColumnHeader("new_crop1",SoilTestDBColumn.NotImported),//Sample one Planned crop      nonResult  
                new SoilTestFormatColumnHeader("yld_goal_1",SoilTestDBColumn.NotImported),//Yield goal for sample one    nonResult  
                new SoilTestFormatColumnHeader("units_1",SoilTestDBColumn.NotImported),//Units of yield goal for sample one.  nonResult  
                new SoilTestFormatColumnHeader("lime_1",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample one nonResult
                new SoilTestFormatColumnHeader("n_1",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample one nonResult
                new SoilTestFormatColumnHeader("p2o5_1",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample one nonResult
                new SoilTestFormatColumnHeader("k2o_1",SoilTestDBColumn.NotImported),//Recommended K2O for sample one nonResult
                new SoilTestFormatColumnHeader("ca_1",SoilTestDBColumn.NotImported),//Recommended calcium for sample one nonResult
                new SoilTestFormatColumnHeader("mg_1",SoilTestDBColumn.NotImported),//Recommended magnesium for sample one nonResult
                new SoilTestFormatColumnHeader("s_1",SoilTestDBColumn.NotImported),//Recommended sulfur for sample one nonResult
                new SoilTestFormatColumnHeader("zn_1",SoilTestDBColumn.NotImported),//Recommended Zinc for sample one nonResult
                new SoilTestFormatColumnHeader("mn_1",SoilTestDBColumn.NotImported),//Recommended manganese for sample one nonResult
                new SoilTestFormatColumnHeader("fe_1",SoilTestDBColumn.NotImported),//Recommended iron for sample one nonResult
                new SoilTestFormatColumnHeader("cu_1",SoilTestDBColumn.NotImported),//Recommended copper for sample one nonResult
                new SoilTestFormatColumnHeader("b_1",SoilTestDBColumn.NotImported),//Recommended boron for sample one nonResult
                new SoilTestFormatColumnHeader("prev_crop2",SoilTestDBColumn.NotImported),//Sample two Previous crop nonResult
                new SoilTestFormatColumnHeader("new_crop2",SoilTestDBColumn.NotImported),//Sample two Planned crop nonResult
                new SoilTestFormatColumnHeader("yld_goal_2",SoilTestDBColumn.NotImported),//Yield goal for sample two    nonResult
                new SoilTestFormatColumnHeader("units_2",SoilTestDBColumn.NotImported),//Units of yield goal for sample two  nonResult
                new SoilTestFormatColumnHeader("lime_2",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample two nonResult
                new SoilTestFormatColumnHeader("n_2",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample two nonResult
                new SoilTestFormatColumnHeader("p2o5_2",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample two nonResult
                new SoilTestFormatColumnHeader("k2o_2",SoilTestDBColumn.NotImported),//Recommended K2O for sample two nonResult
                new SoilTestFormatColumnHeader("ca_2",SoilTestDBColumn.NotImported),//Recommended calcium for sample two nonResult
                new SoilTestFormatColumnHeader("mg_2",SoilTestDBColumn.NotImported),//Recommended magnesium for sample two nonResult
                new SoilTestFormatColumnHeader("s_2",SoilTestDBColumn.NotImported),//Recommended sulfur for sample two nonResult
                new SoilTestFormatColumnHeader("zn_2",SoilTestDBColumn.NotImported),//Recommended Zinc for sample two nonResult
                new SoilTestFormatColumnHeader("mn_2",SoilTestDBColumn.NotImported),//Recommended manganese for sample two nonResult
                new SoilTestFormatColumnHeader("fe_2",SoilTestDBColumn.NotImported),//Recommended iron for sample two nonResult
                new SoilTestFormatColumnHeader("cu_2",SoilTestDBColumn.NotImported),//Recommended copper for sample two nonResult
                new SoilTestFormatColumnHeader("b_2",SoilTestDBColumn.NotImported),//Recommended boron for sample two nonResult
                new SoilTestFormatColumnHeader("prev_crop3",SoilTestDBColumn.NotImported),//Sample three Previous crop nonResult
                new SoilTestFormatColumnHeader("new_crop3",SoilTestDBColumn.NotImported),//Sample three Planned crop   nonResult 
                new SoilTestFormatColumnHeader("yld_goal_3",SoilTestDBColumn.NotImported),//Yield goal for sample three nonResult  
                new SoilTestFormatColumnHeader("units_3",SoilTestDBColumn.NotImported),//Units of yield goal for sample three nonResult  
                new SoilTestFormatColumnHeader("lime_3",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample three nonResult
                new SoilTestFormatColumnHeader("n_3",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample three nonResult
                new SoilTestFormatColumnHeader("p2o5_3",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample three nonResult
                new SoilTestFormatColumnHeader("k2o_3",SoilTestDBColumn.NotImported),//Recommended K2O for sample three nonResult
                new SoilTestFormatColumnHeader("ca_3",SoilTestDBColumn.NotImported),//Recommended calcium for sample three nonResult
                new SoilTestFormatColumnHeader("mg_3",SoilTestDBColumn.NotImported),//Recommended magnesium for sample three nonResult
                new SoilTestFormatColumnHeader("s_3",SoilTestDBColumn.NotImported),//Recommended sulfur for sample three nonResult
                new SoilTestFormatColumnHeader("zn_3",SoilTestDBColumn.NotImported),//Recommended Zinc for sample three nonResult
                new SoilTestFormatColumnHeader("mn_3",SoilTestDBColumn.NotImported),//Recommended manganese for sample three nonResult
                new SoilTestFormatColumnHeader("fe_3",SoilTestDBColumn.NotImported),//Recommended iron for sample three nonResult
                new SoilTestFormatColumnHeader("cu_3",SoilTestDBColumn.NotImported),//Recommended copper for sample three nonResult
                new SoilTestFormatColumnHeader("b_3",SoilTestDBColumn.NotImported),//Recommended boron for sample three nonResult
                new SoilTestFormatColumnHeader("kperMg",SoilTestDBColumn.KtoMg_UNK_Ratio),//Potassium / Magnesium Ratio* 
                new SoilTestFormatColumnHeader("perpRate",SoilTestDBColumn.P_UNK_Percent),//% P Saturation (Mehlich 3) *
                new SoilTestFormatColumnHeader("peral",SoilTestDBColumn.BaseSatAl_UNK_Percent),//% Aluminum Saturation *
                new SoilTestFormatColumnHeader("peralRate",SoilTestDBColumn.AlSaturation_UNK_Percent),//Alum Sat (PER AL) Rating
                new SoilTestFormatColumnHeader("gfi",SoilTestDBColumn.GFI_UNK_Index),//GFI *
                new SoilTestFormatColumnHeader("pKelowna",SoilTestDBColumn.P_Kelowna_ppm),//Plant Avail P(Kelowna Extractant)^
                new SoilTestFormatColumnHeader("ppercentSaturation",SoilTestDBColumn.PSaturation_UNK_Percent),//% P Saturation = Mehlich 3 P Divided by Alum M3+Mn M3+Fe M3 nonResult
                new SoilTestFormatColumnHeader("agData",SoilTestDBColumn.NotImported),//aG Data? (Usually “YES”) Header row only nonResult
                new SoilTestFormatColumnHeader("p_m3",SoilTestDBColumn.P_Mehlich3_ppm),//Mehlich 3 Phosphate P soilTestKey  (if soiltesting)
                new SoilTestFormatColumnHeader("test1",SoilTestDBColumn.NotImported),//test of custom attribute importing nonResult
                new SoilTestFormatColumnHeader("test2",SoilTestDBColumn.NotImported)//test of custom attribute importing nonResult
               
            };

        }

        /// <summary>
        /// This manual layout keeps the general layout's order but leaves out headers the lab
        /// stopped sending. Among them are the potassium to magnesium ratio, P saturation, aluminum
        /// saturation and GFI, as well as Kelowna P, Mehlich 3 P, bicarb and the second aluminum
        /// header. It also drops the alternate grower, farm, field and date spellings and the test
        /// columns. Olsen P now comes only from p_3, and aluminum only from AL_M3. The units column
        /// still maps to TestUnits, and molybdenum is still imported. The list ends with the third
        /// sample's boron recommendation.
        /// </summary>
        public static SoilTestFormatColumnHeader[] GetHeadersManualImport2()
        {
            //removed columns from import based on emails with A&L subject lines soil test
            // K/MG K_PER_MG
            // (P/cation) PPERATE     
            // P and K strip    P2O5   K2O
            return new SoilTestFormatColumnHeader[]
            {
                 new SoilTestFormatColumnHeader("client_id",SoilTestDBColumn.NotImported)        ,//client id growerDataProfileKey
               
                new SoilTestFormatColumnHeader("grower_id",SoilTestDBColumn.NotImported),//Grower ID growerDataProfileKey
                new SoilTestFormatColumnHeader("grow_name",SoilTestDBColumn.NotImported),//Grower Name growerDataProfileKey
                 new SoilTestFormatColumnHeader("farm_id",SoilTestDBColumn.NotImported),//Farm ID farmReference
               
                new SoilTestFormatColumnHeader("field_id",SoilTestDBColumn.NotImported),//Field ID fieldReference
               
                new SoilTestFormatColumnHeader("report_no",SoilTestDBColumn.NotImported),//Report NO. soilTestKey
                new SoilTestFormatColumnHeader("sample_id",SoilTestDBColumn.SampleName),//Sample Name soilTestSampleKey
                new SoilTestFormatColumnHeader("DEPTHINC",SoilTestDBColumn.SampleDepth),//DEPTHINC (semicolon delimited list of depth increments for each sample) soilTestSampleKey
               
                new SoilTestFormatColumnHeader("SUBFIELDID",SoilTestDBColumn.NotImported),//SubfieldID fieldReference

                new SoilTestFormatColumnHeader("LEGALLANDD",SoilTestDBColumn.NotImported),//Legal land description field extended description
              
                new SoilTestFormatColumnHeader("rptdate",SoilTestDBColumn.NotImported),// Date of Test ddmmyy soilTestKey

                new SoilTestFormatColumnHeader("LABNO",SoilTestDBColumn.LabNumber),//Lab No.
                new SoilTestFormatColumnHeader("OM",SoilTestDBColumn.OM_UNK_Percent),//Humus %
                new SoilTestFormatColumnHeader("CEC",SoilTestDBColumn.CEC_UNK_meq),//Cation exchange capacity meq/100 g soil^
                new SoilTestFormatColumnHeader("PH",SoilTestDBColumn.pH_1to1Water_pH),// pH in H2O 
                new SoilTestFormatColumnHeader("BUFFER",SoilTestDBColumn.pH_Buffer_pH),// Buffer pH 
                new SoilTestFormatColumnHeader("SALT",SoilTestDBColumn.EC_UNK_UNK),//Salt meq/100 g soil (1:2 H2O) (dS/m on a 1:5 analysis) 
                new SoilTestFormatColumnHeader("units",SoilTestDBColumn.TestUnits), //Lbs/Acre or ppm           
                new SoilTestFormatColumnHeader("p_1",SoilTestDBColumn.P_Bray1_ppm),//Phos (P1) 
                new SoilTestFormatColumnHeader("p_2",SoilTestDBColumn.NotImported),//Phos (P2) 
                new SoilTestFormatColumnHeader("p_3",SoilTestDBColumn.P_Olsen_ppm),//Phos (P3) 

                new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),//Potassium 
                new SoilTestFormatColumnHeader("CA",SoilTestDBColumn.Ca_UNK_ppm),//Calcium 
                new SoilTestFormatColumnHeader("MG",SoilTestDBColumn.Mg_UNK_ppm),//Magnesium 
                new SoilTestFormatColumnHeader("S",SoilTestDBColumn.S_UNK_ppm),//Sulfur 
                new SoilTestFormatColumnHeader("NA",SoilTestDBColumn.Na_UNK_ppm),//Sodium 
                new SoilTestFormatColumnHeader("ZN",SoilTestDBColumn.Zn_UNK_ppm),//Zinc 
                new SoilTestFormatColumnHeader("MN",SoilTestDBColumn.Mn_UNK_ppm),//Manganese 
                new SoilTestFormatColumnHeader("FE",SoilTestDBColumn.Fe_UNK_ppm),//Iron 
                new SoilTestFormatColumnHeader("CU",SoilTestDBColumn.Cu_UNK_ppm),//Copper 
                new SoilTestFormatColumnHeader("B",SoilTestDBColumn.B_UNK_ppm),//Boron 
                new SoilTestFormatColumnHeader("NO3N",SoilTestDBColumn.NO3_UNK_ppm),//Nitrate mgNO3/Kg Soil (Units of ppm N) 
                new SoilTestFormatColumnHeader("NH3N",SoilTestDBColumn.NotImported),//Ammonia
                new SoilTestFormatColumnHeader("CL",SoilTestDBColumn.Cl_UNK_ppm),//Chloride 
                new SoilTestFormatColumnHeader("AL_M3",SoilTestDBColumn.Al_UNK_ppm),//Aluminum   / Aluminum M3 
                new SoilTestFormatColumnHeader("MO",SoilTestDBColumn.Mo_UNK_ppm),//Molybdenum 
                new SoilTestFormatColumnHeader("OM_RATE",SoilTestDBColumn.NotImported),//Humus Rating
                new SoilTestFormatColumnHeader("CEC_RATE",SoilTestDBColumn.NotImported),//Cation Exchange Capacity Rating
                new SoilTestFormatColumnHeader("PH_RATE",SoilTestDBColumn.NotImported),//pH Rating
                new SoilTestFormatColumnHeader("SALT_RATE",SoilTestDBColumn.NotImported),//Salt Rating
                new SoilTestFormatColumnHeader("p_1_rate",SoilTestDBColumn.NotImported),//Phos (P1) Rating
                new SoilTestFormatColumnHeader("p_2_rate",SoilTestDBColumn.NotImported),//Phos (P2) Rating
                new SoilTestFormatColumnHeader("p_3_rate",SoilTestDBColumn.NotImported),//Phos (P3)  Rating
                new SoilTestFormatColumnHeader("K_RATE",SoilTestDBColumn.NotImported),//Potassium Rating
                new SoilTestFormatColumnHeader("CA_RATE",SoilTestDBColumn.NotImported),//Calcium Rating
                new SoilTestFormatColumnHeader("MG_RATE",SoilTestDBColumn.NotImported),//Magnesium Rating
                new SoilTestFormatColumnHeader("S_RATE",SoilTestDBColumn.NotImported),//Sulfur Rating
                new SoilTestFormatColumnHeader("NA_RATE",SoilTestDBColumn.NotImported),//Sodium Rating
                new SoilTestFormatColumnHeader("ZN_RATE",SoilTestDBColumn.NotImported),//Zinc Rating
                new SoilTestFormatColumnHeader("MN_RATE",SoilTestDBColumn.NotImported),//Manganese Rating
                new SoilTestFormatColumnHeader("FE_RATE",SoilTestDBColumn.NotImported),//Iron Rating
                new SoilTestFormatColumnHeader("CU_RATE",SoilTestDBColumn.NotImported),//Copper Rating
                new SoilTestFormatColumnHeader("B_RATE",SoilTestDBColumn.NotImported),//Boron Rating
                new SoilTestFormatColumnHeader("NO3N_RATE",SoilTestDBColumn.NotImported),//Nitrate Rating  ppm N
                new SoilTestFormatColumnHeader("NH3_RATE",SoilTestDBColumn.NotImported),//Ammonia Rating
                new SoilTestFormatColumnHeader("CL_RATE",SoilTestDBColumn.NotImported),// Chloride Rating
                new SoilTestFormatColumnHeader("AL_M3_RATE",SoilTestDBColumn.NotImported),//Alum M3 Rating
                new SoilTestFormatColumnHeader("MO_RATE",SoilTestDBColumn.NotImported),//Molybdenum Rating
                new SoilTestFormatColumnHeader("ENR",SoilTestDBColumn.EstNRelease_UNK_UNK),//Estimated N Release*^  


                new SoilTestFormatColumnHeader("k_percent",SoilTestDBColumn.BaseSatK_UNK_Percent),//K %*
                new SoilTestFormatColumnHeader("mg_percent",SoilTestDBColumn.BaseSatMg_UNK_Percent),//Mg %*
                new SoilTestFormatColumnHeader("ca_percent",SoilTestDBColumn.BaseSatCa_UNK_Percent),//Ca %*
                new SoilTestFormatColumnHeader("na_percent",SoilTestDBColumn.BaseSatNa_UNK_Percent),//Na %*
                new SoilTestFormatColumnHeader("h_percent",SoilTestDBColumn.BaseSatH_UNK_Percent),// H %*

                new SoilTestFormatColumnHeader("ex_alpha_1",SoilTestDBColumn.NotImported),//Extra Field 1
                new SoilTestFormatColumnHeader("ex_alpha_2",SoilTestDBColumn.NotImported),//Extra Field 2
                new SoilTestFormatColumnHeader("ex_num_1",SoilTestDBColumn.NotImported),//Extra Field 3
                new SoilTestFormatColumnHeader("ex_num_2",SoilTestDBColumn.NotImported),//Extra Field 4
                new SoilTestFormatColumnHeader("prev_crop1",SoilTestDBColumn.NotImported),//Sample one Previous crop
                new SoilTestFormatColumnHeader("new_crop1",SoilTestDBColumn.NotImported),//Sample one Planned crop         
                new SoilTestFormatColumnHeader("yld_goal_1",SoilTestDBColumn.NotImported),//Yield goal for sample one         
                new SoilTestFormatColumnHeader("units_1",SoilTestDBColumn.NotImported),//Units of yield goal for sample one.         
                new SoilTestFormatColumnHeader("lime_1",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample one
                new SoilTestFormatColumnHeader("n_1",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample one
                new SoilTestFormatColumnHeader("p2o5_1",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample one
                new SoilTestFormatColumnHeader("k2o_1",SoilTestDBColumn.NotImported),//Recommended K2O for sample one
                new SoilTestFormatColumnHeader("ca_1",SoilTestDBColumn.NotImported),//Recommended calcium for sample one
                new SoilTestFormatColumnHeader("mg_1",SoilTestDBColumn.NotImported),//Recommended magnesium for sample one
                new SoilTestFormatColumnHeader("s_1",SoilTestDBColumn.NotImported),//Recommended sulfur for sample one
                new SoilTestFormatColumnHeader("zn_1",SoilTestDBColumn.NotImported),//Recommended Zinc for sample one
                new SoilTestFormatColumnHeader("mn_1",SoilTestDBColumn.NotImported),//Recommended manganese for sample one
                new SoilTestFormatColumnHeader("fe_1",SoilTestDBColumn.NotImported),//Recommended iron for sample one
                new SoilTestFormatColumnHeader("cu_1",SoilTestDBColumn.NotImported),//Recommended copper for sample one
                new SoilTestFormatColumnHeader("b_1",SoilTestDBColumn.NotImported),//Recommended boron for sample one

                new SoilTestFormatColumnHeader("prev_crop2",SoilTestDBColumn.NotImported),//Sample two Previous crop
                new SoilTestFormatColumnHeader("new_crop2",SoilTestDBColumn.NotImported),//Sample two Planned crop
                new SoilTestFormatColumnHeader("yld_goal_2",SoilTestDBColumn.NotImported),//Yield goal for sample two    
                new SoilTestFormatColumnHeader("units_2",SoilTestDBColumn.NotImported),//Units of yield goal for sample two  
                new SoilTestFormatColumnHeader("lime_2",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample two
                new SoilTestFormatColumnHeader("n_2",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample two
                new SoilTestFormatColumnHeader("p2o5_2",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample two
                new SoilTestFormatColumnHeader("k2o_2",SoilTestDBColumn.NotImported),//Recommended K2O for sample two
                new SoilTestFormatColumnHeader("ca_2",SoilTestDBColumn.NotImported),//Recommended calcium for sample two
                new SoilTestFormatColumnHeader("mg_2",SoilTestDBColumn.NotImported),//Recommended magnesium for sample two
                new SoilTestFormatColumnHeader("s_2",SoilTestDBColumn.NotImported),//Recommended sulfur for sample two
                new SoilTestFormatColumnHeader("zn_2",SoilTestDBColumn.NotImported),//Recommended Zinc for sample two
                new SoilTestFormatColumnHeader("mn_2",SoilTestDBColumn.NotImported),//Recommended manganese for sample two
                new SoilTestFormatColumnHeader("fe_2",SoilTestDBColumn.NotImported),//Recommended iron for sample two
                new SoilTestFormatColumnHeader("cu_2",SoilTestDBColumn.NotImported),//Recommended copper for sample two
                new SoilTestFormatColumnHeader("b_2",SoilTestDBColumn.NotImported),//Recommended boron for sample two

                new SoilTestFormatColumnHeader("prev_crop3",SoilTestDBColumn.NotImported),//Sample three Previous crop
                new SoilTestFormatColumnHeader("new_crop3",SoilTestDBColumn.NotImported),//Sample three Planned crop  

                new SoilTestFormatColumnHeader("yld_goal_3",SoilTestDBColumn.NotImported),//Yield goal for sample three       
                new SoilTestFormatColumnHeader("units_3",SoilTestDBColumn.NotImported),//Units of yield goal for sample three       
                new SoilTestFormatColumnHeader("lime_3",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample three
                new SoilTestFormatColumnHeader("n_3",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample three
                new SoilTestFormatColumnHeader("p2o5_3",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample three
                new SoilTestFormatColumnHeader("k2o_3",SoilTestDBColumn.NotImported),//Recommended K2O for sample three
                new SoilTestFormatColumnHeader("ca_3",SoilTestDBColumn.NotImported),//Recommended calcium for sample three
                new SoilTestFormatColumnHeader("mg_3",SoilTestDBColumn.NotImported),//Recommended magnesium for sample three
                new SoilTestFormatColumnHeader("s_3",SoilTestDBColumn.NotImported),//Recommended sulfur for sample three
                new SoilTestFormatColumnHeader("zn_3",SoilTestDBColumn.NotImported),//Recommended Zinc for sample three
                new SoilTestFormatColumnHeader("mn_3",SoilTestDBColumn.NotImported),//Recommended manganese for sample three
                new SoilTestFormatColumnHeader("fe_3",SoilTestDBColumn.NotImported),//Recommended iron for sample three
                new SoilTestFormatColumnHeader("cu_3",SoilTestDBColumn.NotImported),//Recommended copper for sample three
                new SoilTestFormatColumnHeader("b_3",SoilTestDBColumn.NotImported)//Recommended boron for sample three

            };
        }

        /// <summary>
        /// This manual layout differs from the second one in its header spellings and its contents.
        /// The buffer pH header is BUFF instead of BUFFER. Olsen P is read from BICARB, and the
        /// Phos (P3) comment beside it names the value, not the header. There is no p_3, units or
        /// MO column. As a result nothing feeds TestUnits or Mo_UNK_ppm here. The layout has no
        /// rating columns and no extra fields. ENR is still mapped to EstNRelease_UNK_UNK even
        /// though the comment above says to remove it. The ratio columns come back under new
        /// headers: PERP maps to PSaturation_UNK_Percent and KMG maps to KtoMg_UNK_Ratio. Both sit
        /// after the base saturation percentages rather than at the end.
        /// </summary>
        public static SoilTestFormatColumnHeader[] GetHeadersManualImport3()
        {
            //removed columns from import based on emails with A&L subject lines soil test
            // K/MG K_PER_MG
            // (P/cation) PPERATE     
            // P and K strip    P2O5   K2O
            // ENR: Estimated N Release is not in results file, but email told to remove it. 09/06/2023
            return new SoilTestFormatColumnHeader[]
            {
                 new SoilTestFormatColumnHeader("client_id",SoilTestDBColumn.NotImported)        ,//client id growerDataProfileKey
               
                new SoilTestFormatColumnHeader("grower_id",SoilTestDBColumn.NotImported),//Grower ID growerDataProfileKey
                new SoilTestFormatColumnHeader("grow_name",SoilTestDBColumn.NotImported),//Grower Name growerDataProfileKey
                 new SoilTestFormatColumnHeader("farm_id",SoilTestDBColumn.NotImported),//Farm ID farmReference
               
                new SoilTestFormatColumnHeader("field_id",SoilTestDBColumn.NotImported),//Field ID fieldReference
               
                new SoilTestFormatColumnHeader("report_no",SoilTestDBColumn.NotImported),//Report NO. soilTestKey
                new SoilTestFormatColumnHeader("sample_id",SoilTestDBColumn.SampleName),//Sample Name soilTestSampleKey
                new SoilTestFormatColumnHeader("DEPTHINC",SoilTestDBColumn.SampleDepth),//DEPTHINC (semicolon delimited list of depth increments for each sample) soilTestSampleKey
               
                new SoilTestFormatColumnHeader("SUBFIELDID",SoilTestDBColumn.NotImported),//SubfieldID fieldReference

                new SoilTestFormatColumnHeader("LEGALLANDD",SoilTestDBColumn.NotImported),//Legal land description field extended description
              
                new SoilTestFormatColumnHeader("rptdate",SoilTestDBColumn.NotImported),// Date of Test ddmmyy soilTestKey

                new SoilTestFormatColumnHeader("LABNO",SoilTestDBColumn.LabNumber),//Lab No.
                new SoilTestFormatColumnHeader("OM",SoilTestDBColumn.OM_UNK_Percent),//Humus %
                new SoilTestFormatColumnHeader("CEC",SoilTestDBColumn.CEC_UNK_meq),//Cation exchange capacity meq/100 g soil^
                new SoilTestFormatColumnHeader("PH",SoilTestDBColumn.pH_1to1Water_pH),// pH in H2O 
                new SoilTestFormatColumnHeader("BUFF",SoilTestDBColumn.pH_Buffer_pH),// Buffer pH 
                new SoilTestFormatColumnHeader("SALT",SoilTestDBColumn.EC_UNK_UNK),//Salt meq/100 g soil (1:2 H2O) (dS/m on a 1:5 analysis) 
                new SoilTestFormatColumnHeader("p_1",SoilTestDBColumn.P_Bray1_ppm),//Phos (P1) 
                new SoilTestFormatColumnHeader("p_2",SoilTestDBColumn.NotImported),//Phos (P2) 
                new SoilTestFormatColumnHeader("BICARB",SoilTestDBColumn.P_Olsen_ppm),//Phos (P3) 

                new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),//Potassium 
                new SoilTestFormatColumnHeader("CA",SoilTestDBColumn.Ca_UNK_ppm),//Calcium 
                new SoilTestFormatColumnHeader("MG",SoilTestDBColumn.Mg_UNK_ppm),//Magnesium 
                new SoilTestFormatColumnHeader("S",SoilTestDBColumn.S_UNK_ppm),//Sulfur 
                new SoilTestFormatColumnHeader("NA",SoilTestDBColumn.Na_UNK_ppm),//Sodium 
                new SoilTestFormatColumnHeader("ZN",SoilTestDBColumn.Zn_UNK_ppm),//Zinc 
                new SoilTestFormatColumnHeader("MN",SoilTestDBColumn.Mn_UNK_ppm),//Manganese 
                new SoilTestFormatColumnHeader("FE",SoilTestDBColumn.Fe_UNK_ppm),//Iron 
                new SoilTestFormatColumnHeader("CU",SoilTestDBColumn.Cu_UNK_ppm),//Copper 
                new SoilTestFormatColumnHeader("B",SoilTestDBColumn.B_UNK_ppm),//Boron 
                new SoilTestFormatColumnHeader("NO3N",SoilTestDBColumn.NO3_UNK_ppm),//Nitrate mgNO3/Kg Soil (Units of ppm N) 
                new SoilTestFormatColumnHeader("NH3N",SoilTestDBColumn.NotImported),//Ammonia
                new SoilTestFormatColumnHeader("CL",SoilTestDBColumn.Cl_UNK_ppm),//Chloride 
                new SoilTestFormatColumnHeader("AL_M3",SoilTestDBColumn.Al_UNK_ppm),//Aluminum   / Aluminum M3 

                new SoilTestFormatColumnHeader("k_percent",SoilTestDBColumn.BaseSatK_UNK_Percent),//K %*
                new SoilTestFormatColumnHeader("mg_percent",SoilTestDBColumn.BaseSatMg_UNK_Percent),//Mg %*
                new SoilTestFormatColumnHeader("ca_percent",SoilTestDBColumn.BaseSatCa_UNK_Percent),//Ca %*
                new SoilTestFormatColumnHeader("na_percent",SoilTestDBColumn.BaseSatNa_UNK_Percent),//Na %*
                new SoilTestFormatColumnHeader("h_percent",SoilTestDBColumn.BaseSatH_UNK_Percent),// H %*
                new SoilTestFormatColumnHeader("ENR",SoilTestDBColumn.EstNRelease_UNK_UNK),//Estimated N Release*^  
                new SoilTestFormatColumnHeader("PERP",SoilTestDBColumn.PSaturation_UNK_Percent),//% P Saturation (Mehlich 3) *
                new SoilTestFormatColumnHeader("KMG",SoilTestDBColumn.KtoMg_UNK_Ratio),//Potassium / Magnesium Ratio*  

                new SoilTestFormatColumnHeader("prev_crop1",SoilTestDBColumn.NotImported),//Sample one Previous crop
                new SoilTestFormatColumnHeader("new_crop1",SoilTestDBColumn.NotImported),//Sample one Planned crop         
                new SoilTestFormatColumnHeader("yld_goal_1",SoilTestDBColumn.NotImported),//Yield goal for sample one         
                new SoilTestFormatColumnHeader("units_1",SoilTestDBColumn.NotImported),//Units of yield goal for sample one.         
                new SoilTestFormatColumnHeader("lime_1",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample one
                new SoilTestFormatColumnHeader("n_1",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample one
                new SoilTestFormatColumnHeader("p2o5_1",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample one
                new SoilTestFormatColumnHeader("k2o_1",SoilTestDBColumn.NotImported),//Recommended K2O for sample one
                new SoilTestFormatColumnHeader("ca_1",SoilTestDBColumn.NotImported),//Recommended calcium for sample one
                new SoilTestFormatColumnHeader("mg_1",SoilTestDBColumn.NotImported),//Recommended magnesium for sample one
                new SoilTestFormatColumnHeader("s_1",SoilTestDBColumn.NotImported),//Recommended sulfur for sample one
                new SoilTestFormatColumnHeader("zn_1",SoilTestDBColumn.NotImported),//Recommended Zinc for sample one
                new SoilTestFormatColumnHeader("mn_1",SoilTestDBColumn.NotImported),//Recommended manganese for sample one
                new SoilTestFormatColumnHeader("fe_1",SoilTestDBColumn.NotImported),//Recommended iron for sample one
                new SoilTestFormatColumnHeader("cu_1",SoilTestDBColumn.NotImported),//Recommended copper for sample one
                new SoilTestFormatColumnHeader("b_1",SoilTestDBColumn.NotImported),//Recommended boron for sample one

                new SoilTestFormatColumnHeader("prev_crop2",SoilTestDBColumn.NotImported),//Sample two Previous crop
                new SoilTestFormatColumnHeader("new_crop2",SoilTestDBColumn.NotImported),//Sample two Planned crop
                new SoilTestFormatColumnHeader("yld_goal_2",SoilTestDBColumn.NotImported),//Yield goal for sample two    
                new SoilTestFormatColumnHeader("units_2",SoilTestDBColumn.NotImported),//Units of yield goal for sample two  
                new SoilTestFormatColumnHeader("lime_2",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample two
                new SoilTestFormatColumnHeader("n_2",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample two
                new SoilTestFormatColumnHeader("p2o5_2",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample two
                new SoilTestFormatColumnHeader("k2o_2",SoilTestDBColumn.NotImported),//Recommended K2O for sample two
                new SoilTestFormatColumnHeader("ca_2",SoilTestDBColumn.NotImported),//Recommended calcium for sample two
                new SoilTestFormatColumnHeader("mg_2",SoilTestDBColumn.NotImported),//Recommended magnesium for sample two
                new SoilTestFormatColumnHeader("s_2",SoilTestDBColumn.NotImported),//Recommended sulfur for sample two
                new SoilTestFormatColumnHeader("zn_2",SoilTestDBColumn.NotImported),//Recommended Zinc for sample two
                new SoilTestFormatColumnHeader("mn_2",SoilTestDBColumn.NotImported),//Recommended manganese for sample two
                new SoilTestFormatColumnHeader("fe_2",SoilTestDBColumn.NotImported),//Recommended iron for sample two
                new SoilTestFormatColumnHeader("cu_2",SoilTestDBColumn.NotImported),//Recommended copper for sample two
                new SoilTestFormatColumnHeader("b_2",SoilTestDBColumn.NotImported),//Recommended boron for sample two

                new SoilTestFormatColumnHeader("prev_crop3",SoilTestDBColumn.NotImported),//Sample three Previous crop
                new SoilTestFormatColumnHeader("new_crop3",SoilTestDBColumn.NotImported),//Sample three Planned crop  

                new SoilTestFormatColumnHeader("yld_goal_3",SoilTestDBColumn.NotImported),//Yield goal for sample three       
                new SoilTestFormatColumnHeader("units_3",SoilTestDBColumn.NotImported),//Units of yield goal for sample three       
                new SoilTestFormatColumnHeader("lime_3",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample three
                new SoilTestFormatColumnHeader("n_3",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample three
                new SoilTestFormatColumnHeader("p2o5_3",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample three
                new SoilTestFormatColumnHeader("k2o_3",SoilTestDBColumn.NotImported),//Recommended K2O for sample three
                new SoilTestFormatColumnHeader("ca_3",SoilTestDBColumn.NotImported),//Recommended calcium for sample three
                new SoilTestFormatColumnHeader("mg_3",SoilTestDBColumn.NotImported),//Recommended magnesium for sample three
                new SoilTestFormatColumnHeader("s_3",SoilTestDBColumn.NotImported),//Recommended sulfur for sample three
                new SoilTestFormatColumnHeader("zn_3",SoilTestDBColumn.NotImported),//Recommended Zinc for sample three
                new SoilTestFormatColumnHeader("mn_3",SoilTestDBColumn.NotImported),//Recommended manganese for sample three
                new SoilTestFormatColumnHeader("fe_3",SoilTestDBColumn.NotImported),//Recommended iron for sample three
                new SoilTestFormatColumnHeader("cu_3",SoilTestDBColumn.NotImported),//Recommended copper for sample three
                new SoilTestFormatColumnHeader("b_3",SoilTestDBColumn.NotImported)//Recommended boron for sample three

            };
        }
        /// <summary>
        /// This manual layout returns to the second layout's header spellings, BUFFER and p_3, and
        /// to its rating and extra columns. Three columns that were imported before are now present
        /// but NotImported: units, p_3 and MO. So this layout fills no TestUnits, no Olsen P and no
        /// molybdenum field, while P1 from p_1 is still imported. MO_RATE stays as a skipped
        /// column, and ENR is still mapped. Each sample's recommendations also list p205_n and
        /// k20_n, spelled with the digit zero, next to p2o5_n and k2o_n. This lets either spelling
        /// be recognised and skipped. PERP and KMG from the third layout are not included.
        /// </summary>
        public static SoilTestFormatColumnHeader[] GetHeadersManualImport4()
        {
            //removed columns from import based on emails with A&L subject lines soil test
            // K/MG K_PER_MG
            // (P/cation) PPERATE     
            // P and K strip    P2O5   K2O
            // ENR: Estimated N Release is not in results file, but email told to remove it. 09/06/2023
            //MO_rate EMAIL response indicated removal 09/08/2023
            return new SoilTestFormatColumnHeader[]
            {
                 new SoilTestFormatColumnHeader("client_id",SoilTestDBColumn.NotImported)        ,//client id growerDataProfileKey
               
                new SoilTestFormatColumnHeader("grower_id",SoilTestDBColumn.NotImported),//Grower ID growerDataProfileKey
                new SoilTestFormatColumnHeader("grow_name",SoilTestDBColumn.NotImported),//Grower Name growerDataProfileKey
                 new SoilTestFormatColumnHeader("farm_id",SoilTestDBColumn.NotImported),//Farm ID farmReference
               
                new SoilTestFormatColumnHeader("field_id",SoilTestDBColumn.NotImported),//Field ID fieldReference
               
                new SoilTestFormatColumnHeader("report_no",SoilTestDBColumn.NotImported),//Report NO. soilTestKey
                new SoilTestFormatColumnHeader("sample_id",SoilTestDBColumn.SampleName),//Sample Name soilTestSampleKey
                new SoilTestFormatColumnHeader("DEPTHINC",SoilTestDBColumn.SampleDepth),//DEPTHINC (semicolon delimited list of depth increments for each sample) soilTestSampleKey
               
                new SoilTestFormatColumnHeader("SUBFIELDID",SoilTestDBColumn.NotImported),//SubfieldID fieldReference

                new SoilTestFormatColumnHeader("LEGALLANDD",SoilTestDBColumn.NotImported),//Legal land description field extended description
              
                new SoilTestFormatColumnHeader("rptdate",SoilTestDBColumn.NotImported),// Date of Test ddmmyy soilTestKey

                new SoilTestFormatColumnHeader("LABNO",SoilTestDBColumn.LabNumber),//Lab No.
                new SoilTestFormatColumnHeader("OM",SoilTestDBColumn.OM_UNK_Percent),//Humus %
                new SoilTestFormatColumnHeader("CEC",SoilTestDBColumn.CEC_UNK_meq),//Cation exchange capacity meq/100 g soil^
                new SoilTestFormatColumnHeader("PH",SoilTestDBColumn.pH_1to1Water_pH),// pH in H2O 
                new SoilTestFormatColumnHeader("BUFFER",SoilTestDBColumn.pH_Buffer_pH),// Buffer pH 
                new SoilTestFormatColumnHeader("SALT",SoilTestDBColumn.EC_UNK_UNK),//Salt meq/100 g soil (1:2 H2O) (dS/m on a 1:5 analysis) 
                new SoilTestFormatColumnHeader("units",SoilTestDBColumn.NotImported), //Lbs/Acre or ppm           
                
                new SoilTestFormatColumnHeader("p_1",SoilTestDBColumn.P_Bray1_ppm),//Phos (P1) 
                new SoilTestFormatColumnHeader("p_2",SoilTestDBColumn.NotImported),//Phos (P2) 
                new SoilTestFormatColumnHeader("p_3",SoilTestDBColumn.NotImported),//Phos (P3) 

                new SoilTestFormatColumnHeader("K",SoilTestDBColumn.K_UNK_ppm),//Potassium 
                new SoilTestFormatColumnHeader("CA",SoilTestDBColumn.Ca_UNK_ppm),//Calcium 
                new SoilTestFormatColumnHeader("MG",SoilTestDBColumn.Mg_UNK_ppm),//Magnesium 
                new SoilTestFormatColumnHeader("S",SoilTestDBColumn.S_UNK_ppm),//Sulfur 
                new SoilTestFormatColumnHeader("NA",SoilTestDBColumn.Na_UNK_ppm),//Sodium 
                new SoilTestFormatColumnHeader("ZN",SoilTestDBColumn.Zn_UNK_ppm),//Zinc 
                new SoilTestFormatColumnHeader("MN",SoilTestDBColumn.Mn_UNK_ppm),//Manganese 
                new SoilTestFormatColumnHeader("FE",SoilTestDBColumn.Fe_UNK_ppm),//Iron 
                new SoilTestFormatColumnHeader("CU",SoilTestDBColumn.Cu_UNK_ppm),//Copper 
                new SoilTestFormatColumnHeader("B",SoilTestDBColumn.B_UNK_ppm),//Boron 
                new SoilTestFormatColumnHeader("NO3N",SoilTestDBColumn.NO3_UNK_ppm),//Nitrate mgNO3/Kg Soil (Units of ppm N) 
                new SoilTestFormatColumnHeader("NH3N",SoilTestDBColumn.NotImported),//Ammonia
                new SoilTestFormatColumnHeader("CL",SoilTestDBColumn.Cl_UNK_ppm),//Chloride 
                new SoilTestFormatColumnHeader("AL_M3",SoilTestDBColumn.Al_UNK_ppm),//Aluminum   / Aluminum M3 
                new SoilTestFormatColumnHeader("MO",SoilTestDBColumn.NotImported),//Molybdenum 
                new SoilTestFormatColumnHeader("OM_RATE",SoilTestDBColumn.NotImported),//Humus Rating
                new SoilTestFormatColumnHeader("CEC_RATE",SoilTestDBColumn.NotImported),//Cation Exchange Capacity Rating
                new SoilTestFormatColumnHeader("PH_RATE",SoilTestDBColumn.NotImported),//pH Rating
                new SoilTestFormatColumnHeader("SALT_RATE",SoilTestDBColumn.NotImported),//Salt Rating
                new SoilTestFormatColumnHeader("p_1_rate",SoilTestDBColumn.NotImported),//Phos (P1) Rating
                new SoilTestFormatColumnHeader("p_2_rate",SoilTestDBColumn.NotImported),//Phos (P2) Rating
                new SoilTestFormatColumnHeader("p_3_rate",SoilTestDBColumn.NotImported),//Phos (P3)  Rating
                new SoilTestFormatColumnHeader("K_RATE",SoilTestDBColumn.NotImported),//Potassium Rating
                new SoilTestFormatColumnHeader("CA_RATE",SoilTestDBColumn.NotImported),//Calcium Rating
                new SoilTestFormatColumnHeader("MG_RATE",SoilTestDBColumn.NotImported),//Magnesium Rating
                new SoilTestFormatColumnHeader("S_RATE",SoilTestDBColumn.NotImported),//Sulfur Rating
                new SoilTestFormatColumnHeader("NA_RATE",SoilTestDBColumn.NotImported),//Sodium Rating
                new SoilTestFormatColumnHeader("ZN_RATE",SoilTestDBColumn.NotImported),//Zinc Rating
                new SoilTestFormatColumnHeader("MN_RATE",SoilTestDBColumn.NotImported),//Manganese Rating
                new SoilTestFormatColumnHeader("FE_RATE",SoilTestDBColumn.NotImported),//Iron Rating
                new SoilTestFormatColumnHeader("CU_RATE",SoilTestDBColumn.NotImported),//Copper Rating
                new SoilTestFormatColumnHeader("B_RATE",SoilTestDBColumn.NotImported),//Boron Rating
                new SoilTestFormatColumnHeader("NO3N_RATE",SoilTestDBColumn.NotImported),//Nitrate Rating  ppm N
                new SoilTestFormatColumnHeader("NH3_RATE",SoilTestDBColumn.NotImported),//Ammonia Rating
                new SoilTestFormatColumnHeader("CL_RATE",SoilTestDBColumn.NotImported),// Chloride Rating
                new SoilTestFormatColumnHeader("AL_M3_RATE",SoilTestDBColumn.NotImported),//Alum M3 Rating
                new SoilTestFormatColumnHeader("MO_RATE",SoilTestDBColumn.NotImported),//Molybdenum Rating
                new SoilTestFormatColumnHeader("ENR",SoilTestDBColumn.EstNRelease_UNK_UNK),//Estimated N Release*^  


                new SoilTestFormatColumnHeader("k_percent",SoilTestDBColumn.BaseSatK_UNK_Percent),//K %*
                new SoilTestFormatColumnHeader("mg_percent",SoilTestDBColumn.BaseSatMg_UNK_Percent),//Mg %*
                new SoilTestFormatColumnHeader("ca_percent",SoilTestDBColumn.BaseSatCa_UNK_Percent),//Ca %*
                new SoilTestFormatColumnHeader("na_percent",SoilTestDBColumn.BaseSatNa_UNK_Percent),//Na %*
                new SoilTestFormatColumnHeader("h_percent",SoilTestDBColumn.BaseSatH_UNK_Percent),// H %*

                new SoilTestFormatColumnHeader("ex_alpha_1",SoilTestDBColumn.NotImported),//Extra Field 1
                new SoilTestFormatColumnHeader("ex_alpha_2",SoilTestDBColumn.NotImported),//Extra Field 2
                new SoilTestFormatColumnHeader("ex_num_1",SoilTestDBColumn.NotImported),//Extra Field 3
                new SoilTestFormatColumnHeader("ex_num_2",SoilTestDBColumn.NotImported),//Extra Field 4
                new SoilTestFormatColumnHeader("prev_crop1",SoilTestDBColumn.NotImported),//Sample one Previous crop
                new SoilTestFormatColumnHeader("new_crop1",SoilTestDBColumn.NotImported),//Sample one Planned crop         
                new SoilTestFormatColumnHeader("yld_goal_1",SoilTestDBColumn.NotImported),//Yield goal for sample one         
                new SoilTestFormatColumnHeader("units_1",SoilTestDBColumn.NotImported),//Units of yield goal for sample one.         
                new SoilTestFormatColumnHeader("lime_1",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample one
                new SoilTestFormatColumnHeader("n_1",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample one
                new SoilTestFormatColumnHeader("p2o5_1",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample one
                new SoilTestFormatColumnHeader("k2o_1",SoilTestDBColumn.NotImported),//Recommended K2O for sample one
                new SoilTestFormatColumnHeader("ca_1",SoilTestDBColumn.NotImported),//Recommended calcium for sample one
                new SoilTestFormatColumnHeader("mg_1",SoilTestDBColumn.NotImported),//Recommended magnesium for sample one
                new SoilTestFormatColumnHeader("s_1",SoilTestDBColumn.NotImported),//Recommended sulfur for sample one
                new SoilTestFormatColumnHeader("zn_1",SoilTestDBColumn.NotImported),//Recommended Zinc for sample one
                new SoilTestFormatColumnHeader("mn_1",SoilTestDBColumn.NotImported),//Recommended manganese for sample one
                new SoilTestFormatColumnHeader("fe_1",SoilTestDBColumn.NotImported),//Recommended iron for sample one
                new SoilTestFormatColumnHeader("cu_1",SoilTestDBColumn.NotImported),//Recommended copper for sample one
                new SoilTestFormatColumnHeader("b_1",SoilTestDBColumn.NotImported),//Recommended boron for sample one
                new SoilTestFormatColumnHeader("p205_1",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample one
                new SoilTestFormatColumnHeader("k20_1",SoilTestDBColumn.NotImported),//Recommended K2O for sample one
                new SoilTestFormatColumnHeader("prev_crop2",SoilTestDBColumn.NotImported),//Sample two Previous crop
                new SoilTestFormatColumnHeader("new_crop2",SoilTestDBColumn.NotImported),//Sample two Planned crop
                new SoilTestFormatColumnHeader("yld_goal_2",SoilTestDBColumn.NotImported),//Yield goal for sample two    
                new SoilTestFormatColumnHeader("units_2",SoilTestDBColumn.NotImported),//Units of yield goal for sample two  
                new SoilTestFormatColumnHeader("lime_2",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample two
                new SoilTestFormatColumnHeader("n_2",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample two
                new SoilTestFormatColumnHeader("p2o5_2",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample two
                new SoilTestFormatColumnHeader("k2o_2",SoilTestDBColumn.NotImported),//Recommended K2O for sample two
                new SoilTestFormatColumnHeader("ca_2",SoilTestDBColumn.NotImported),//Recommended calcium for sample two
                new SoilTestFormatColumnHeader("mg_2",SoilTestDBColumn.NotImported),//Recommended magnesium for sample two
                new SoilTestFormatColumnHeader("s_2",SoilTestDBColumn.NotImported),//Recommended sulfur for sample two
                new SoilTestFormatColumnHeader("zn_2",SoilTestDBColumn.NotImported),//Recommended Zinc for sample two
                new SoilTestFormatColumnHeader("mn_2",SoilTestDBColumn.NotImported),//Recommended manganese for sample two
                new SoilTestFormatColumnHeader("fe_2",SoilTestDBColumn.NotImported),//Recommended iron for sample two
                new SoilTestFormatColumnHeader("cu_2",SoilTestDBColumn.NotImported),//Recommended copper for sample two
                new SoilTestFormatColumnHeader("b_2",SoilTestDBColumn.NotImported),//Recommended boron for sample two
                new SoilTestFormatColumnHeader("p205_2",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample two
                new SoilTestFormatColumnHeader("k20_2",SoilTestDBColumn.NotImported),//Recommended K2O for sample two
                new SoilTestFormatColumnHeader("prev_crop3",SoilTestDBColumn.NotImported),//Sample three Previous crop
                new SoilTestFormatColumnHeader("new_crop3",SoilTestDBColumn.NotImported),//Sample three Planned crop  

                new SoilTestFormatColumnHeader("yld_goal_3",SoilTestDBColumn.NotImported),//Yield goal for sample three       
                new SoilTestFormatColumnHeader("units_3",SoilTestDBColumn.NotImported),//Units of yield goal for sample three       
                new SoilTestFormatColumnHeader("lime_3",SoilTestDBColumn.NotImported),//Recommended Lime Rate sample three
                new SoilTestFormatColumnHeader("n_3",SoilTestDBColumn.NotImported),//Recommended nitrogen for sample three
                new SoilTestFormatColumnHeader("p2o5_3",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample three
                new SoilTestFormatColumnHeader("k2o_3",SoilTestDBColumn.NotImported),//Recommended K2O for sample three
                new SoilTestFormatColumnHeader("ca_3",SoilTestDBColumn.NotImported),//Recommended calcium for sample three
                new SoilTestFormatColumnHeader("mg_3",SoilTestDBColumn.NotImported),//Recommended magnesium for sample three
                new SoilTestFormatColumnHeader("s_3",SoilTestDBColumn.NotImported),//Recommended sulfur for sample three
                new SoilTestFormatColumnHeader("zn_3",SoilTestDBColumn.NotImported),//Recommended Zinc for sample three
                new SoilTestFormatColumnHeader("mn_3",SoilTestDBColumn.NotImported),//Recommended manganese for sample three
                new SoilTestFormatColumnHeader("fe_3",SoilTestDBColumn.NotImported),//Recommended iron for sample three
                new SoilTestFormatColumnHeader("cu_3",SoilTestDBColumn.NotImported),//Recommended copper for sample three
                new SoilTestFormatColumnHeader("b_3",SoilTestDBColumn.NotImported),//Recommended boron for sample three
                new SoilTestFormatColumnHeader("p205_3",SoilTestDBColumn.NotImported),//Recommended P2O5 for sample three
                new SoilTestFormatColumnHeader("k20_3",SoilTestDBColumn.NotImported)//Recommended K2O for sample three


            };
        }
    }
}
