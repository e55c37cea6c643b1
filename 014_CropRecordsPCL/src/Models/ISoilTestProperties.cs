/*
 * Declares the flat record for one soil test sample: keys tying it to a field, a field area and a
 * sample name, report and import details, and lab results. Almost every measurement is a string
 * rather than a number. Values are held as text, so callers must parse them before any arithmetic,
 * and an empty or non-numeric string is possible as far as the type allows. The same element often
 * appears in several properties, one per suffix, so readers must pick the property for the method
 * they mean.
 */
using System;


namespace CropRecordsPCL.Models
{
	public interface ISoilTestProperties
	{
		/// <summary>
		/// As a Guid this key cannot be null; an unassigned Guid defaults to Guid.Empty.
		/// </summary>
		Guid SoilTestID { get; set; }
		/// <summary>
		/// These two IDs have the same names and types as keys on ISoilTestSampleNameProperties,
		/// which also carries FieldID, so a sample can be matched to its sample name record by
		/// value.
		/// </summary>
		Guid SoilTestFieldAreaID { get; set; }
		Guid SoilTestSampleNameID { get; set; }
		/// <summary>
		/// Unresolved text form of the sample name, kept beside SoilTestSampleNameID;
		/// FindMatchingSampleNames on the sample name repository takes a string of this kind
		/// together with a company.
		/// </summary>
		string SoilTestSampleNameRaw { get; set; }
		Guid FieldID { get; set; }
		string ReportNumber { get; set; }
		/// <summary>
		/// DateTime is a value type, so an absent report date cannot be null; Sampling_Date, by
		/// contrast, is held as text.
		/// </summary>
		DateTime ReportDate { get; set; }
		string SampleID { get; set; }
		string TestPackage { get; set; }      // 1.13.0.0 //2/24/17 TestPackage is used to record the type of soil test provided from a vendor i.e. Core Nutrient, VAST, Cancer Risk.  Instead of just one report type per report, we can now have multiple report types per report
		/// <summary>
		/// Groups with the other Import* properties; of these, only ImportDate is a DateTime and
		/// the rest are strings.
		/// </summary>
		Guid SoilTestImportID { get; set; }
		/// <summary>
		/// A double, unlike the measurement strings, so it can be used in arithmetic without
		/// parsing.
		/// </summary>
		double PercentOfField { get; set; }
		string ImportPath { get; set; }
		string ImportType { get; set; }
		string ImportFileName { get; set; }
		string ImportIdentifier { get; set; }
		DateTime ImportDate { get; set; }
		string ImportDescription { get; set; }
		//RecommendationYear is the year that the recommendation is to be based on.  UseForNYear is "Y" "N" or "A"
		//1.13.19.0 remamed RecommendationYear to UseForNYear to better explain what it is
		string UseForNYear { get; set; }
		/// <summary>
		/// pH, pH_1To5Water, pH_Buffer, PH_CaCl2, pH_KCL and PH_SubSoil are separate strings, so
		/// one may be filled while another is empty; code reading pH should not assume any one of
		/// them holds the value.
		/// </summary>
		string pH { get; set; }
		string pH_1To5Water { get; set; }
		string Mn { get; set; }
		string NO3 { get; set; }
		string Cu { get; set; }
		string K { get; set; }
		string Cl { get; set; }
		string P { get; set; }
		string Salinity { get; set; }
		string B { get; set; }
		string Zn { get; set; }
		string Texture { get; set; }
		string S { get; set; }
		string OMPercent { get; set; }
		/// <summary>
		/// The false argument makes any use of this property a compiler warning rather than an
		/// error, so callers that still use it keep building.
		/// </summary>
		[Obsolete("NO3_0_12ppm is no longer used)", false)]
		int NO3_0_12ppm { get; set; }     // V 1.3.9.7+  Returns 0 if NO3_0_12ppm is missing (trap by catching errors)
		/// <summary>
		/// Suffixes such as _ppm and _Percent appear only in the names; the strings themselves
		/// carry whatever text was stored.
		/// </summary>
		string BrayP1_ppm { get; set; }  // V 1.3.9.7+  (Sandy Soils)  (p/n 3)
		string Magnesium_ppm { get; set; } // V 1.3.9.7+
		string Calcium_ppm { get; set; }  // V 1.3.9.7+
		string Calcium_pH_Corrected_ppm { get; set; } //V 1.3.9.7+
		string Iron_ppm { get; set; }     // V 1.3.9.7+
		string Aluminum_ppm { get; set; }  // V 1.3.9.7+
		string Na_ppm { get; set; }     // V 1.3.9.7+
		string P_SaturationPercent { get; set; }
		string Mg_Percent { get; set; }         // V 1.3.9.7+
		string Ca_Percent { get; set; }
		string H_Percent { get; set; }         // V 1.3.9.7+
		string Na_Percent { get; set; }        // V 1.3.9.7+
		string K_Percent { get; set; }        //V 1.3.9.7+
		string SampleDepth { get; set; }       // V 1.3.9.8+
		string LabNumber { get; set; }         // V 1.3.9.8+
		string pH_Buffer { get; set; }         // V 1.3.9.8+
		string CEC { get; set; }              // V 1.3.9.8+
		string CEC_pH_Corrected { get; set; }  // V 1.3.9.8+
		string BaseSaturation { get; set; }   // V 1.3.9.8+
		string BaseSaturation_pH_Corrected { get; set; } // V 1.3.9.8+
		string KperMg { get; set; }           // V 1.3.9.8+
		string NO3SubSoil { get; set; }    // V 1.3.9.8+
		string SalinitySubSoil { get; set; }  // V 1.3.9.8+
		string Bicarb { get; set; }     // V 1.3.9.8+
		string P_Olsen { get; set; }    // V 1.3.9.8+
		string P_MK { get; set; }    // V 1.3.9.8+
		string S_SubSoil_ppm { get; set; }    // V 1.3.9.8+
		Guid GPSLocationID { get; set; }         // V 1.3.9.8+  v 2.32.0 GPS Location where sample was taken
		Guid ImportedByFarmContactID { get; set; }  // 1.10.0.0
		Guid VariableRatePrescriptionID { get; set; }     // V 1.3.9.8+
		/// <summary>
		/// Nitrate is split across NO3, NO3_0_6, NO3_6_24, NO3SubSoil, NO3_0_24in, NO3_24in_below,
		/// NO3_d3 and NO3_d4, among others, each its own string with nothing here keeping them
		/// consistent.
		/// </summary>
		string NO3_0_6 { get; set; }
		string NO3_6_24 { get; set; }
		string Total_N { get; set; }
		string VAST { get; set; }
		string SLAN { get; set; }
		string ExcessLime { get; set; }
		string PH_SubSoil { get; set; }
		string Solvita { get; set; }
		string H2O_Nitrate { get; set; }
		string H2O_Ammoniacal { get; set; }
		string CN_Ratio { get; set; }
		string Organic_N_WEON { get; set; }
		string Inorganic_N { get; set; }
		string MacWEON { get; set; }
		string WEOC { get; set; }
		string Total_Est_N_Release { get; set; }
		string Total_P_H3A { get; set; }
		string Inorganic_P_H3A { get; set; }
		string Organic_P_H3A { get; set; }
		string Available_P2O5 { get; set; }
		string K_H3A { get; set; }
		string Ca_H3A { get; set; }
		string Ca_Sat { get; set; }
		string Fe_H3A { get; set; }
		string Al_H3A { get; set; }
		string Fe_and_Al_Factor { get; set; }
		string CropStage { get; set; }
		string ZoneID { get; set; }
		string LayerID { get; set; }
		string Acid_Sat { get; set; }
		string Ca_Colon_Mg { get; set; }
		string Ca_Plus_Mg_Over_K { get; set; }
		string Cl_ppm { get; set; }
		string Clay_Percent { get; set; }
		string Density { get; set; }
		string Exch_Acid_KCl { get; set; }
		string Mg_Colon_K { get; set; }
		string Mo_ppm { get; set; }
		string Na_Colon_K { get; set; }
		string S_ppm { get; set; }
		string S_SubSoil_lb { get; set; }
		string S_Value { get; set; }
		string Test_Units { get; set; }
		string Sand_Percent { get; set; }
		string Silt_Percent { get; set; }
		string Gravel_Percent { get; set; }
		string P_Percent_Rate { get; set; }
		string Al_Percent { get; set; }
		string Al_Percent_Rate { get; set; }
		string Gfi { get; set; }
		string P_Kelowna { get; set; }
		string P_Mehlich_3 { get; set; }
		string P_Mehlich_2 { get; set; }
		string P_BSES { get; set; }

		string Co { get; set; }       // V 2.7.0+
		string Cr { get; set; }       // V 2.7.0+
		string Ni { get; set; }       // V 2.7.0+
		string Pb { get; set; }       // V 2.7.0+
		string BrayP2_ppm { get; set; }  // V 2.7.0+  (Sandy Soils)  (p/n 3)
		string WETK { get; set; }        // V 2.7.0+

		string Silicon_Supplementary { get; set; } // v 2.10.0.0
		string Si_BSES { get; set; }  // v 2.10.0.0
		string Clay_MIR { get; set; }       // V 2.11.0.0
		string OM_MIR { get; set; }       // V 2.11.0.0

		string N_Category { get; set; }  // v 2.23.0.0 "Low" /"Medium" /"High" /"Very High"
		string N_Volatilization { get; set; }  //v 2.25.0 values like: "Low", "Medium", "High", "N/A"
		string Reserve_K { get; set; }

		/// <summary>
		/// The Recommended_* strings, with Yield_Target and Crop, are held on the test row itself
		/// rather than in a separate record.
		/// </summary>
		string Yield_Target { get; set; }
		string Crop { get; set; }
		string Recommended_N { get; set; }
		string Recommended_P { get; set; }
		string Recommended_K { get; set; }
		string Recommended_Lime { get; set; }
		string Recommended_Lime_Type { get; set; }
		string Recommended_Zn { get; set; }
		string Recommended_S { get; set; }

		/// <summary>
		/// A string while ReportDate and ImportDate are DateTime, so this date needs parsing and
		/// may fail to parse.
		/// </summary>
		string Sampling_Date { get; set; }
		string PH_CaCl2 { get; set; }
		string Organic_Carbon { get; set; }
		string WalkleyBlackOrganicMatter_Percent { get; set; }

		/// <summary>
		/// A second, independent text field beside Texture; nothing here keeps the two in step.
		/// </summary>
		string Texture2 { get; set; }

		string NH4 { get; set; }
		string P_Colwell { get; set; }
		string PBI_PCol { get; set; }

		/// <summary>
		/// The _cmol, _MEQ, _M3, _H3A and _SatPaste families repeat elements under different
		/// suffixes. For example, Ca appears in Calcium_ppm, Ca_Percent, Ca_H3A, Ca_M3, Ca_MEQ,
		/// Ca_MEQ_SatPaste, Ca_cmol and Ca_Sat.
		/// </summary>
		string Ca_cmol { get; set; }
		string Mg_cmol { get; set; }
		string K_cmol { get; set; }
		string Na_cmol { get; set; }
		string GTRI { get; set; }
		string ECR { get; set; }
		string Exchangeable_Acidity { get; set; }
		string Exchangeable_Al { get; set; }
		string Exchangeable_H { get; set; }

		string ECE { get; set; }
		string TDS { get; set; }
		string Mn_Index { get; set; }
		string Zn_Index { get; set; }
		string TKN { get; set; }
		string SAR { get; set; }
		string Mg_Sat { get; set; }
		string Na_Sat { get; set; }
		string Excess_Lime_Rating { get; set; }
		string PH_Woodruff_Buffer { get; set; }
		string EC_Sat_Paste { get; set; }
		string KCL_Nitrate { get; set; }
		string KCL_Ammoniacal { get; set; }
		string Mg_H3A { get; set; }
		string SoilMoisture_Percent { get; set; }
		string Total_P_ppm { get; set; }
		string Total_Zn_ppm { get; set; }
		string Total_C_Percent { get; set; }
		string POX_C_ppm { get; set; }
		string PermanentWiltingPoint_Percent { get; set; }
		string Total_N_Percent { get; set; }
		string H3A_Nitrate_ppm { get; set; }

		string P_M3 { get; set; }
		string S_M3 { get; set; }
		string Al_M3 { get; set; }
		string B_M3 { get; set; }
		string Ca_M3 { get; set; }
		string Ca_MEQ { get; set; }
		string Cl_SubSoil { get; set; }
		string Cu_M3 { get; set; }
		string ExcessLime_SubSoil { get; set; }
		string Fe_M3 { get; set; }
		string Field_Capacity { get; set; }
		string H_MEQ { get; set; }
		string H2O_Ammoniacal_SubSoil { get; set; }
		string H2O_Ammoniacal_d3 { get; set; }
		string IcP_P_M3 { get; set; }
		string K_M3 { get; set; }
		string K_MEQ { get; set; }
		string Mg_M3 { get; set; }
		string Mg_MEQ { get; set; }
		string Mn_M3 { get; set; }
		string N_Mineralizable { get; set; }
		string Na_H3A { get; set; }
		string Na_M3 { get; set; }
		string Na_MEQ { get; set; }
		string NO3_0_24in { get; set; }
		string NO3_24in_below { get; set; }
		string NO3_d3 { get; set; }
		string NO3_d4 { get; set; }
		string S_H3A { get; set; }
		string Zn_M3 { get; set; }
		string PH_Buffer_Sikora_2 { get; set; }
		string pH_KCL { get; set; }
		string T_Value { get; set; }
		string Al_Sat_Percent { get; set; }
		string Al_cmol { get; set; }
		string S_KCL_ppm { get; set; }
		string S_MCP_ppm { get; set; }

		string Carbonate_Percent { get; set; }
		string P_Environmental_Risk_Index { get; set; }
		string Grass_Tetany_Risk_Index { get; set; }
		string SoilColour { get; set; }
		string K_Colwell { get; set; }
		string Ca_MEQ_SatPaste { get; set; }
		string K_MEQ_SatPaste { get; set; }
		string Mg_MEQ_SatPaste { get; set; }
		string Na_MEQ_SatPaste { get; set; }
		string Total_Iron { get; set; }
		string Total_Aluminum { get; set; }
		string Total_Sodium { get; set; }






	}
}
