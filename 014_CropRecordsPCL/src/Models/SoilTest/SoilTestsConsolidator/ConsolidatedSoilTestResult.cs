/*
 * Builds one flat, string-valued soil-test row for a field area and serializes it to XML under the
 * type name FieldArea. Both data constructors pass a NutrientsSummaryList through
 * CopyFromNutrients, which turns each measured value into display text with FormatNutrient and a
 * per-column format lookup. The repository-backed constructor then runs
 * SetCalculatedNutrientValues. That step formats the sample depth, turns the consolidated NO3, S
 * and Cl values into pound figures for that depth, and fills N1 to N3 with one repository result
 * per year. GetSortedProperties reads the finished object back by reflection and returns only the
 * properties whose values are not blank.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.NutrientsSummary;
using CropRecordsPCL.NutrientPPM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator
{
	/// <summary>
	/// XmlSerializer writes each instance as a FieldArea element. It includes public properties and
	/// public fields, such as ReportDate. The private repository field is left out.
	/// </summary>
	[XmlType("FieldArea")]
	public class ConsolidatedSoilTestResult
	{
		public System.Guid ID { get; set; }
		/// <summary>
		/// No constructor here sets OrderID, so it stays 0 unless a caller assigns it. Because an
		/// int is never blank as text, GetSortedProperties always lists it.
		/// </summary>
		public int OrderID { get; set; }

		/// <summary>
		/// The serialized element is named AreaName instead of Name. Both data constructors set it
		/// from their name argument.
		/// </summary>
		[XmlElement("AreaName")]
		public string Name { get; set; } = "";

		/// <summary>
		/// ZoneColor, ZoneFontColor and PercentOfField are never filled by the constructors here.
		/// They keep their empty defaults, so GetSortedProperties leaves them out until a caller
		/// assigns them.
		/// </summary>
		public string ZoneColor { get; set; } = "";

		public string ZoneFontColor { get; set; } = "";

		public string PercentOfField { get; set; } = "";

		/// <summary>
		/// N1, N2 and N3 hold the repository's N result for the first, second and third entries of
		/// the year list, rounded to whole numbers. Only the repository-backed constructor fills
		/// them.
		/// </summary>
		public string N1 { get; set; } = "";

		public string N2 { get; set; } = "";

		public string N3 { get; set; } = "";

		public string Texture { get; set; } = "";

		public string Salinity { get; set; } = "";

		/// <summary>
		/// Set only by the repository-backed constructor, which stores the cmptDate string as given
		/// without formatting.
		/// </summary>
		public string CMPTDate { get; set; } = "";

		public string OMPercent { get; set; } = "";

		/// <summary>
		/// PH and pH_1To5Water are both formatted with the "PH" lookup key, so the two pH readings
		/// share one display format.
		/// </summary>
		public string PH { get; set; } = "";
		/// <summary>
		/// P is a display string that joins the formatted consolidated P value with its source in
		/// parentheses. The bare number goes to P_Consolidated.
		/// </summary>
		public string P { get; set; } = "";

		public string K { get; set; } = "";

		public string Cu { get; set; } = "";

		public string B { get; set; } = "";

		public string Mn { get; set; } = "";

		public string Zn { get; set; } = "";

		public string S { get; set; } = "";

		public string CL { get; set; } = "";

		public string Calcium_ppm { get; set; } = "";

		public string Magnesium_ppm { get; set; } = "";

		public string CEC { get; set; } = "";

		public string NO3_0_6 { get; set; } = "";

		public string NO3_6_24 { get; set; } = "";

		public string Total_N { get; set; } = "";

		public string NO3 { get; set; } = "";

		public string NO3_SubSoil { get; set; } = "";

		public string VAST { get; set; } = "";

		public string SLAN { get; set; } = "";

		public string P_Bray { get; set; } = "";

		public string P_Olsen { get; set; } = "";

		public string Fe { get; set; } = "";

		public string Al { get; set; } = "";
		public string Na { get; set; } = "";

		public string Salinity_SubSoil { get; set; } = "";

		public string ExcessLime { get; set; } = "";

		public string pH_1To5Water { get; set; } = "";

		public string PH_SubSoil { get; set; } = "";

		public string PH_Buffer { get; set; } = "";

		public string Solvita { get; set; } = "";

		public string H2O_Nitrate { get; set; } = "";

		public string H2O_Ammoniacal { get; set; } = "";

		public string CN_Ratio { get; set; } = "";

		public string Organic_N_WEON { get; set; } = "";

		public string Inorganic_N { get; set; } = "";

		public string MacWEON { get; set; } = "";

		public string WEOC { get; set; } = "";

		public string Total_Est_N_Release { get; set; } = "";

		public string Total_P_H3A { get; set; } = "";

		public string Inorganic_P_H3A { get; set; } = "";

		public string Organic_P_H3A { get; set; } = "";

		public string Available_P2O5 { get; set; } = "";

		public string P_Sat { get; set; } = "";

		public string K_H3A { get; set; } = "";

		public string Ca_H3A { get; set; } = "";

		public string Ca_Sat { get; set; } = "";

		public string Fe_H3A { get; set; } = "";

		public string Al_H3A { get; set; } = "";

		public string Fe_and_Al_Factor { get; set; } = "";

		public string K_Percent { get; set; } = "";

		public string Mg_Percent { get; set; } = "";

		public string Ca_Percent { get; set; } = "";

		public string Na_Percent { get; set; } = "";

		public string H_Percent { get; set; } = "";

		/// <summary>
		/// Receives the raw nutrients.SampleDepth text from the lightweight constructor. The
		/// repository-backed constructor stores the formatted depth instead, and the pound
		/// conversions parse that formatted value.
		/// </summary>
		public string SampleDepth { get; set; } = "";

		public string KperMg { get; set; } = "";

		public string S_SubSoil_ppm { get; set; } = "";

		public string Mo_ppm { get; set; } = "";

		public string Clay_Percent { get; set; } = "";

		public string Exch_Acid_KCl { get; set; } = "";

		public string Acid_Sat { get; set; } = "";

		public string Ca_Colon_Mg { get; set; } = "";

		public string Ca_Plus_Mg_Over_K { get; set; } = "";

		public string Mg_Colon_K { get; set; } = "";

		public string S_Value { get; set; } = "";

		public string Na_Colon_K { get; set; } = "";

		public string Density { get; set; } = "";

		public string S_ppm { get; set; } = "";

		public string Cl_ppm { get; set; } = "";

		public string S_SubSoil_lb { get; set; } = "";

		public string Sand_Percent { get; set; } = "";

		public string Silt_Percent { get; set; } = "";

		public string Gravel_Percent { get; set; } = "";

		public string P_Percent_Rate { get; set; } = "";

		public string Al_Percent { get; set; } = "";

		public string Al_Percent_Rate { get; set; } = "";

		public string Gfi { get; set; } = "";

		public string P_Kelowna { get; set; } = "";

		public string P_Mehlich_3 { get; set; } = "";

		public string P_Mehlich_2 { get; set; } = "";

		/// <summary>
		/// ReportDate is a public field, not a property. XmlSerializer writes it, but
		/// GetSortedProperties uses GetProperties and so never returns it.
		/// </summary>
		public System.DateTime ReportDate;

		public string Co { get; set; } = "";

		public string Cr { get; set; } = "";

		public string Ni { get; set; } = "";

		public string Pb { get; set; } = "";

		/// <summary>
		/// Formatted with the "NO3" lookup key, not a key of its own, so its precision follows the
		/// NO3 column.
		/// </summary>
		public string N_Total_Consolidated_lb { get; set; } = "";

		/// <summary>
		/// Each consolidated value has a companion unit string that is copied without formatting.
		/// The matching _lb values are computed from the source object's value and unit, not from
		/// these formatted properties.
		/// </summary>
		public string NO3_Consolidated { get; set; } = "";

		public string NO3_ConsolidatedUnit { get; set; } = "";

		/// <summary>
		/// NO3_Consolidated_lb, S_Consolidated_lb and Cl_Consolidated_lb are filled only by
		/// SetCalculatedNutrientValues. After the lightweight constructor they stay empty.
		/// </summary>
		public string NO3_Consolidated_lb { get; set; } = "";

		public string NO3Subsoil_Consolidated { get; set; } = "";

		public string NO3Subsoil_ConsolidatedUnit { get; set; } = "";

		public string S_Consolidated { get; set; } = "";

		public string S_ConsolidatedUnit { get; set; } = "";

		public string S_Consolidated_lb { get; set; } = "";

		public string SSubsoil_Consolidated { get; set; } = "";

		public string SSubsoil_ConsolidatedUnit { get; set; } = "";

		public string Cl_Consolidated { get; set; } = "";

		public string Cl_ConsolidatedUnit { get; set; } = "";

		public string Cl_Consolidated_lb { get; set; } = "";

		public string P_Consolidated { get; set; } = "";

		/// <summary>
		/// Copied as-is from the summary. It is also appended to P in parentheses when it is not
		/// blank.
		/// </summary>
		public string P_ConsolidatedSource { get; set; } = "";

		public string WETK { get; set; } = "";

		public string P_Bray_2 { get; set; } = "";

		public string Silicon_Supplementary { get; set; } = "";

		public string Clay_MIR { get; set; } = "";

		public string OM_MIR { get; set; } = "";

		public string N_Category { get; set; } = "";

		public string N_Volatilization { get; set; } = "";

		public string Reserve_K { get; set; } = "";

		public string Yield_Target { get; set; } = "";

		public string Crop { get; set; } = "";

		public string Recommended_N { get; set; } = "";

		public string Recommended_P { get; set; } = "";

		public string Recommended_K { get; set; } = "";

		public string Recommended_Lime { get; set; } = "";
		public string Recommended_Lime_Type { get; set; } = "";

		public string Recommended_Zn { get; set; } = "";

		public string Recommended_S { get; set; } = "";

		public string Sampling_Date { get; set; } = "";

		public string PH_CaCl2 { get; set; } = "";

		public string Organic_Carbon { get; set; } = "";

		public string WalkleyBlackOrganicMatter_Percent { get; set; } = "";

		public string Texture2 { get; set; } = "";

		public string NH4 { get; set; } = "";

		public string P_Colwell { get; set; } = "";

		public string PBI_PCol { get; set; } = "";
		public string Ca_cmol { get; set; } = "";

		public string Mg_cmol { get; set; } = "";

		public string K_cmol { get; set; } = "";

		public string Na_cmol { get; set; } = "";

		public string GTRI { get; set; } = "";

		public string ECR { get; set; } = "";

		public string Exchangeable_Acidity { get; set; } = "";

		public string Exchangeable_Al { get; set; } = "";

		public string Exchangeable_H { get; set; } = "";

		public string ECE { get; set; } = "";

		public string TDS { get; set; } = "";

		public string Mn_Index { get; set; } = "";

		public string Zn_Index { get; set; } = "";

		public string TKN { get; set; } = "";

		public string SAR { get; set; } = "";

		public string Mg_Sat { get; set; } = "";

		public string Na_Sat { get; set; } = "";

		public string Excess_Lime_Rating { get; set; } = "";

		public string PH_Woodruff_Buffer { get; set; } = "";

		public string EC_Sat_Paste { get; set; } = "";

		public string KCL_Nitrate { get; set; } = "";

		public string KCL_Ammoniacal { get; set; } = "";

		public string Mg_H3A { get; set; } = "";

		public string SoilMoisture_Percent { get; set; } = "";

		public string Total_P_ppm { get; set; } = "";

		public string Total_Zn_ppm { get; set; } = "";

		public string Total_C_Percent { get; set; } = "";

		public string PermanentWiltingPoint_Percent { get; set; } = "";

		public string Total_N_Percent { get; set; } = "";

		public string H3A_Nitrate_ppm { get; set; } = "";

		public string POX_C_ppm { get; set; } = "";

		public string P_M3 { get; set; } = "";

		public string S_M3 { get; set; } = "";

		/// <summary>
		/// string.Empty and "" are the same value. Both defaults let GetSortedProperties skip a
		/// property that was never assigned.
		/// </summary>
		public string Al_M3 { get; set; } = string.Empty;

		public string B_M3 { get; set; } = string.Empty;

		public string Ca_M3 { get; set; } = string.Empty;

		public string Ca_MEQ { get; set; } = string.Empty;

		public string Cl_SubSoil { get; set; } = string.Empty;

		public string Cu_M3 { get; set; } = string.Empty;

		public string ExcessLime_SubSoil { get; set; } = string.Empty;

		public string Fe_M3 { get; set; } = string.Empty;

		public string Field_Capacity { get; set; } = string.Empty;

		public string H_MEQ { get; set; } = string.Empty;

		public string H2O_Ammoniacal_SubSoil { get; set; } = string.Empty;

		public string H2O_Ammoniacal_d3 { get; set; } = string.Empty;

		public string IcP_P_M3 { get; set; } = string.Empty;

		public string K_M3 { get; set; } = string.Empty;

		public string K_MEQ { get; set; } = string.Empty;

		public string Mg_M3 { get; set; } = string.Empty;

		public string Mg_MEQ { get; set; } = string.Empty;
		public string Mn_M3 { get; set; } = string.Empty;

		public string N_Mineralizable { get; set; } = string.Empty;

		public string Na_H3A { get; set; } = string.Empty;

		public string Na_M3 { get; set; } = string.Empty;

		public string Na_MEQ { get; set; } = string.Empty;

		public string NO3_0_24in { get; set; } = string.Empty;

		public string NO3_24in_below { get; set; } = string.Empty;

		public string NO3_d3 { get; set; } = string.Empty;

		public string NO3_d4 { get; set; } = string.Empty;

		public string S_H3A { get; set; } = string.Empty;

		public string Zn_M3 { get; set; } = string.Empty;

		public string PH_Buffer_Sikora_2 { get; set; } = string.Empty;

		public string pH_KCL { get; set; } = string.Empty;

		public string T_Value { get; set; } = string.Empty;

		public string Al_Sat_Percent { get; set; } = string.Empty;

		public string Al_cmol { get; set; } = string.Empty;

		public string S_KCL_ppm { get; set; } = string.Empty;

		public string S_MCP_ppm { get; set; } = string.Empty;

		public string Carbonate_Percent { get; set; } = string.Empty;

		public string P_Environmental_Risk_Index { get; set; } = string.Empty;
		public string Grass_Tetany_Risk_Index { get; set; } = string.Empty;
		public string SoilColour { get; set; } = string.Empty;
		public string K_Colwell { get; set; } = string.Empty;
		public string Ca_MEQ_SatPaste { get; set; } = string.Empty;
		public string K_MEQ_SatPaste { get; set; } = string.Empty;
		public string Mg_MEQ_SatPaste { get; set; } = string.Empty;
		public string Na_MEQ_SatPaste { get; set; } = string.Empty;
		public string Total_Iron { get; set; } = string.Empty;
		public string Total_Aluminum { get; set; } = string.Empty;
		public string Total_Sodium { get; set; } = string.Empty;
		public string Calcium_pH_Corrected_ppm { get; set; } = string.Empty;
		public string CEC_pH_Corrected { get; set; } = string.Empty;
		public string BaseSaturation { get; set; } = string.Empty;
		public string BaseSaturation_pH_Corrected { get; set; } = string.Empty;
		public string P_BSES { get; set; } = string.Empty;

		/// <summary>
		/// Assigned only by the repository-backed constructor, and used only by
		/// SetCalculatedNutrientValues, which that constructor alone calls. After the other
		/// constructors it is null.
		/// </summary>
		private readonly IFieldRepository _fieldRepository;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to deserialize. It leaves every
		/// string empty, the Guid and OrderID at their defaults, and the repository null.
		/// </summary>
		public ConsolidatedSoilTestResult()
		{
		}

		/// <summary>
		/// Lightweight path with no repository, no depth formatting, no pound conversions and no N1
		/// to N3. Only Name, ID, the copied nutrient values and the raw SampleDepth are filled.
		/// </summary>
		public ConsolidatedSoilTestResult(string name, Guid id, NutrientsSummaryList nutrients,
			Dictionary<string, string>? columnDisplayFormatLookup = null)
		{
			Name = name;
			ID = id;
			// A null lookup is replaced by an empty dictionary, so every FormatNutrient call falls
			// back to SoilTestHelper.DetermineNutrientDisplayFormat for its key.
			CopyFromNutrients(nutrients, columnDisplayFormatLookup ?? new Dictionary<string, string>());
			// SampleDepth is set after the copy because CopyFromNutrients never assigns it. Here
			// it keeps the summary's unformatted text.
			SampleDepth = nutrients.SampleDepth;
		}

		/// <summary>
		/// Full path. Here columnDisplayFormatLookup is not null-coalesced, so it must not be null,
		/// or the first TryGetValue call in FormatNutrient throws a NullReferenceException.
		/// </summary>
		public ConsolidatedSoilTestResult(IFieldRepository fieldRepository, string name, System.Guid id, IField field, List<int> MostRecentThreeNYears,
			long defaultSoilTestDepth0, long defaultSoilTestDepth1, string defaultSoilTestDepthUnit,
			Dictionary<string, string> columnDisplayFormatLookup, List<ISoilTest> allSoilTestsForFieldArea, string cmptDate, NutrientsSummaryList nutrients)
		{
			// The repository must be stored before SetCalculatedNutrientValues runs, because its
			// year loop calls _fieldRepository for every year in the list.
			_fieldRepository = fieldRepository;
			CMPTDate = cmptDate;
			Name = name;
			ID = id;

			CopyFromNutrients(nutrients, columnDisplayFormatLookup);
			// Runs after the copy. It overwrites nothing from CopyFromNutrients and only adds
			// SampleDepth, the three _lb values and N1 to N3.
			SetCalculatedNutrientValues(field, MostRecentThreeNYears, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit, columnDisplayFormatLookup, allSoilTestsForFieldArea, nutrients);
		}

		/// <summary>
		/// Copies the summary onto the row property by property. Numeric readings go through
		/// FormatNutrient with a lookup key, which is usually the property name; a few properties
		/// share a key, such as the consolidated values with NO3, S or Cl. Text values such as
		/// units, Crop, Sampling_Date, Texture2 and some recommendations are copied unchanged.
		/// SampleDepth, Name, ID, CMPTDate, the _lb values and N1 to N3 are not touched here.
		/// </summary>
		private void CopyFromNutrients(
		   NutrientsSummaryList nutrients,
		   Dictionary<string, string> columnDisplayFormatLookup)
		{
			// The null-forgiving operator only silences the compiler warning. If the summary's
			// Texture is null the property becomes null, and GetSortedProperties skips null
			// values.
			Texture = nutrients.Texture!;
			Salinity = FormatNutrient(nutrients.Salinity, "Salinity", columnDisplayFormatLookup);
			OMPercent = FormatNutrient(nutrients.OMPercent, "OMPercent", columnDisplayFormatLookup);
			PH = FormatNutrient(nutrients.pH, "PH", columnDisplayFormatLookup);
			pH_1To5Water = FormatNutrient(nutrients.pH_1To5Water, "PH", columnDisplayFormatLookup);
			P_Olsen = FormatNutrient(nutrients.P_Olsen, "P_Olsen", columnDisplayFormatLookup);
			// Three cases. A blank consolidated value gives an empty string. A value with no
			// source gives just the formatted number. A value with a source gives the number plus
			// the source in parentheses, so a formatted "12" with source "Bray" becomes "12
			// (Bray)".
			P = (string.IsNullOrWhiteSpace(nutrients.P_Consolidated)) ? string.Empty : (string.IsNullOrWhiteSpace(nutrients.P_ConsolidatedSource)) ? FormatNutrient(nutrients.P_Consolidated, "P", columnDisplayFormatLookup) : FormatNutrient(nutrients.P_Consolidated, "P", columnDisplayFormatLookup) + " (" + nutrients.P_ConsolidatedSource + ")";
			// Unlike P, this line formats the value even when it is blank. What it then holds
			// depends on what SoilTestHelper.FormatNutrientValue returns for blank input.
			P_Consolidated = FormatNutrient(nutrients.P_Consolidated, "P", columnDisplayFormatLookup);
			P_ConsolidatedSource = nutrients.P_ConsolidatedSource;
			K = FormatNutrient(nutrients.K, "K", columnDisplayFormatLookup);
			Cu = FormatNutrient(nutrients.Cu, "Cu", columnDisplayFormatLookup);
			B = FormatNutrient(nutrients.B, "B", columnDisplayFormatLookup);
			Mn = FormatNutrient(nutrients.Mn, "Mn", columnDisplayFormatLookup);
			Zn = FormatNutrient(nutrients.Zn, "Zn", columnDisplayFormatLookup);
			S = FormatNutrient(nutrients.S, "S", columnDisplayFormatLookup);
			// The property is named CL but the lookup key is "Cl". FormatNutrient lowercases keys,
			// so only the spelling of the dictionary key matters.
			CL = FormatNutrient(nutrients.Cl, "Cl", columnDisplayFormatLookup);
			Calcium_ppm = FormatNutrient(nutrients.Calcium_ppm, "Calcium_ppm", columnDisplayFormatLookup);
			Magnesium_ppm = FormatNutrient(nutrients.Magnesium_ppm, "Magnesium_ppm", columnDisplayFormatLookup);
			CEC = FormatNutrient(nutrients.CEC, "CEC", columnDisplayFormatLookup);
			NO3_0_6 = FormatNutrient(nutrients.NO3_0_6, "NO3_0_6", columnDisplayFormatLookup);
			NO3_6_24 = FormatNutrient(nutrients.NO3_6_24, "NO3_6_24", columnDisplayFormatLookup);
			Total_N = FormatNutrient(nutrients.Total_N, "Total_N", columnDisplayFormatLookup);
			NO3 = FormatNutrient(nutrients.NO3, "NO3", columnDisplayFormatLookup);
			// NO3_SubSoil reads the summary member spelled NO3Subsoil, so these names do not line
			// up one to one.
			NO3_SubSoil = FormatNutrient(nutrients.NO3Subsoil, "NO3_SubSoil", columnDisplayFormatLookup);
			VAST = FormatNutrient(nutrients.VAST, "VAST", columnDisplayFormatLookup);
			SLAN = FormatNutrient(nutrients.SLAN, "SLAN", columnDisplayFormatLookup);
			P_Bray = FormatNutrient(nutrients.P_Bray, "P_Bray", columnDisplayFormatLookup);
			Fe = FormatNutrient(nutrients.Fe, "Fe", columnDisplayFormatLookup);
			Al = FormatNutrient(nutrients.Al, "Al", columnDisplayFormatLookup);
			Na = FormatNutrient(nutrients.Na, "Na", columnDisplayFormatLookup);
			Salinity_SubSoil = FormatNutrient(nutrients.SalinitySubSoil, "Salinity_SubSoil", columnDisplayFormatLookup);
			ExcessLime = FormatNutrient(nutrients.ExcessLime, "ExcessLime", columnDisplayFormatLookup);
			PH_SubSoil = FormatNutrient(nutrients.PH_SubSoil, "PH_SubSoil", columnDisplayFormatLookup);
			PH_Buffer = FormatNutrient(nutrients.PH_Buffer, "PH_Buffer", columnDisplayFormatLookup);
			Solvita = FormatNutrient(nutrients.Solvita, "Solvita", columnDisplayFormatLookup);
			H2O_Nitrate = FormatNutrient(nutrients.H2O_Nitrate, "H2O_Nitrate", columnDisplayFormatLookup);
			H2O_Ammoniacal = FormatNutrient(nutrients.H2O_Ammoniacal, "H2O_Ammoniacal", columnDisplayFormatLookup);
			CN_Ratio = FormatNutrient(nutrients.CN_Ratio, "CN_Ratio", columnDisplayFormatLookup);
			Organic_N_WEON = FormatNutrient(nutrients.Organic_N_WEON, "Organic_N_WEON", columnDisplayFormatLookup);
			Inorganic_N = FormatNutrient(nutrients.Inorganic_N, "Inorganic_N", columnDisplayFormatLookup);
			MacWEON = FormatNutrient(nutrients.MacWEON, "MacWEON", columnDisplayFormatLookup);
			WEOC = FormatNutrient(nutrients.WEOC, "WEOC", columnDisplayFormatLookup);
            Total_Est_N_Release = FormatNutrient(nutrients.Total_Est_N_Release, "Total_Est_N_Release", columnDisplayFormatLookup);
			Total_P_H3A = FormatNutrient(nutrients.Total_P_H3A, "Total_P_H3A", columnDisplayFormatLookup);
			Inorganic_P_H3A = FormatNutrient(nutrients.Inorganic_P_H3A, "Inorganic_P_H3A", columnDisplayFormatLookup);
			Organic_P_H3A = FormatNutrient(nutrients.Organic_P_H3A, "Organic_P_H3A", columnDisplayFormatLookup);
			Available_P2O5 = FormatNutrient(nutrients.Available_P2O5, "Available_P2O5", columnDisplayFormatLookup);
			P_Sat = FormatNutrient(nutrients.P_Sat, "P_Sat", columnDisplayFormatLookup);
			K_H3A = FormatNutrient(nutrients.K_H3A, "K_H3A", columnDisplayFormatLookup);
			Ca_H3A = FormatNutrient(nutrients.Ca_H3A, "Ca_H3A", columnDisplayFormatLookup);
			Ca_Sat = FormatNutrient(nutrients.Ca_Sat, "Ca_Sat", columnDisplayFormatLookup);
			Fe_H3A = FormatNutrient(nutrients.Fe_H3A, "Fe_H3A", columnDisplayFormatLookup);
			Al_H3A = FormatNutrient(nutrients.Al_H3A, "Al_H3A", columnDisplayFormatLookup);
			Fe_and_Al_Factor = FormatNutrient(nutrients.Fe_and_Al_Factor, "Fe_and_Al_Factor", columnDisplayFormatLookup);
			K_Percent = FormatNutrient(nutrients.K_Percent, "K_Percent", columnDisplayFormatLookup);
			Mg_Percent = FormatNutrient(nutrients.Mg_Percent, "Mg_Percent", columnDisplayFormatLookup);
			Ca_Percent = FormatNutrient(nutrients.Ca_Percent, "Ca_Percent", columnDisplayFormatLookup);
			Na_Percent = FormatNutrient(nutrients.Na_Percent, "Na_Percent", columnDisplayFormatLookup);
			H_Percent = FormatNutrient(nutrients.H_Percent, "H_Percent", columnDisplayFormatLookup);
			// SampleDepth gets assigned elsewhere
			S_SubSoil_ppm = FormatNutrient(nutrients.S_SubSoil_ppm, "S_SubSoil_ppm", columnDisplayFormatLookup);
			Mo_ppm = FormatNutrient(nutrients.Mo_ppm, "Mo_ppm", columnDisplayFormatLookup);
			KperMg = FormatNutrient(nutrients.KperMg, "KperMg", columnDisplayFormatLookup);
			Clay_Percent = FormatNutrient(nutrients.Clay_Percent, "Clay_Percent", columnDisplayFormatLookup);
			Exch_Acid_KCl = FormatNutrient(nutrients.Exch_Acid_KCl, "Exch_Acid_KCl", columnDisplayFormatLookup);
			Acid_Sat = FormatNutrient(nutrients.Acid_Sat, "Acid_Sat", columnDisplayFormatLookup);
			Ca_Colon_Mg = FormatNutrient(nutrients.Ca_Colon_Mg, "Ca_Colon_Mg", columnDisplayFormatLookup);
			Ca_Plus_Mg_Over_K = FormatNutrient(nutrients.Ca_Plus_Mg_Over_K, "Ca_Plus_Mg_Over_K", columnDisplayFormatLookup);
			Mg_Colon_K = FormatNutrient(nutrients.Mg_Colon_K, "Mg_Colon_K", columnDisplayFormatLookup);
			S_Value = FormatNutrient(nutrients.S_Value, "S_Value", columnDisplayFormatLookup);
			Na_Colon_K = FormatNutrient(nutrients.Na_Colon_K, "Na_Colon_K", columnDisplayFormatLookup);
			Density = FormatNutrient(nutrients.Density, "Density", columnDisplayFormatLookup);
			S_ppm = FormatNutrient(nutrients.S_ppm, "S_ppm", columnDisplayFormatLookup);
			Cl_ppm = FormatNutrient(nutrients.Cl_ppm, "Cl_ppm", columnDisplayFormatLookup);
            S_SubSoil_lb = FormatNutrient(nutrients.S_SubSoil_lb, "S_SubSoil_lb", columnDisplayFormatLookup);
			// Only N_Total_Consolidated_lb among the pound values is copied from the summary. The
			// other three are computed later from the sample depth.
			N_Total_Consolidated_lb = FormatNutrient(nutrients.N_Total_Consolidated_lb, "NO3", columnDisplayFormatLookup);

			// The consolidated topsoil and subsoil values share the base lookup keys NO3, S and
			// Cl, so each pair is shown with the same format as its base nutrient.
			NO3_Consolidated = FormatNutrient(nutrients.NO3_Consolidated, "NO3", columnDisplayFormatLookup);
			NO3_ConsolidatedUnit = nutrients.NO3_ConsolidatedUnit;
			NO3Subsoil_Consolidated = FormatNutrient(nutrients.NO3Subsoil_Consolidated, "NO3", columnDisplayFormatLookup);
			NO3Subsoil_ConsolidatedUnit = nutrients.NO3Subsoil_ConsolidatedUnit;
			S_Consolidated = FormatNutrient(nutrients.S_Consolidated, "S", columnDisplayFormatLookup);
			S_ConsolidatedUnit = nutrients.S_ConsolidatedUnit;
			SSubsoil_Consolidated = FormatNutrient(nutrients.SSubsoil_Consolidated, "S", columnDisplayFormatLookup);
			SSubsoil_ConsolidatedUnit = nutrients.SSubsoil_ConsolidatedUnit;
			Cl_Consolidated = FormatNutrient(nutrients.Cl_Consolidated, "Cl", columnDisplayFormatLookup);
			Cl_ConsolidatedUnit = nutrients.Cl_ConsolidatedUnit;
			//S_Consolidated_lb assigned when sampleDepth is possible to assign
			//NO3_Consolidated_lb
			//Cl_Consolidated_lb


			Sand_Percent = FormatNutrient(nutrients.Sand_Percent, "Sand_Percent", columnDisplayFormatLookup);
			Silt_Percent = FormatNutrient(nutrients.Silt_Percent, "Silt_Percent", columnDisplayFormatLookup);
			Gravel_Percent = FormatNutrient(nutrients.Gravel_Percent, "Gravel_Percent", columnDisplayFormatLookup);
			P_Percent_Rate = FormatNutrient(nutrients.P_Percent_Rate, "P_Percent_Rate", columnDisplayFormatLookup);
			Al_Percent = FormatNutrient(nutrients.Al_Percent, "Al_Percent", columnDisplayFormatLookup);
			Al_Percent_Rate = FormatNutrient(nutrients.Al_Percent_Rate, "Al_Percent_Rate", columnDisplayFormatLookup);
			Gfi = FormatNutrient(nutrients.Gfi, "Gfi", columnDisplayFormatLookup);
			P_Kelowna = FormatNutrient(nutrients.P_Kelowna, "P_Kelowna", columnDisplayFormatLookup);
			P_Mehlich_3 = FormatNutrient(nutrients.P_Mehlich_3, "P_Mehlich_3", columnDisplayFormatLookup);
			P_Mehlich_2 = FormatNutrient(nutrients.P_Mehlich_2, "P_Mehlich_2", columnDisplayFormatLookup);
			// ReportDate is copied as a DateTime without formatting, because it is a field and not
			// one of the string columns.
			ReportDate = nutrients.ReportDate;
			Co = FormatNutrient(nutrients.Co, "Co", columnDisplayFormatLookup);
			Cr = FormatNutrient(nutrients.Cr, "Cr", columnDisplayFormatLookup);
			Ni = FormatNutrient(nutrients.Ni, "Ni", columnDisplayFormatLookup);
			Pb = FormatNutrient(nutrients.Pb, "Pb", columnDisplayFormatLookup);
			WETK = FormatNutrient(nutrients.WETK, "WETK", columnDisplayFormatLookup);
			P_Bray_2 = FormatNutrient(nutrients.P_Bray_2, "P_Bray_2", columnDisplayFormatLookup);
			Silicon_Supplementary = FormatNutrient(nutrients.Silicon_Supplementary, "Silicon_Supplementary", columnDisplayFormatLookup);
			Clay_MIR = FormatNutrient(nutrients.Clay_MIR, "Clay_MIR", columnDisplayFormatLookup);
			OM_MIR = FormatNutrient(nutrients.OM_MIR, "OM_MIR", columnDisplayFormatLookup);
			N_Category = FormatNutrient(nutrients.N_Category, "N_Category", columnDisplayFormatLookup);
			N_Volatilization = FormatNutrient(nutrients.N_Volatilization, "N_Volatilization", columnDisplayFormatLookup);
			Reserve_K = FormatNutrient(nutrients.Reserve_K, "Reserve_K", columnDisplayFormatLookup);
			Yield_Target = FormatNutrient(nutrients.Yield_Target, "Yield_Target", columnDisplayFormatLookup);
			// Crop is taken as text without any display formatting.
			Crop = nutrients.Crop;

			Recommended_N = FormatNutrient(nutrients.Recommended_N, "Recommended_N", columnDisplayFormatLookup);
			Recommended_P = FormatNutrient(nutrients.Recommended_P, "Recommended_P", columnDisplayFormatLookup);
			Recommended_K = FormatNutrient(nutrients.Recommended_K, "Recommended_K", columnDisplayFormatLookup);
			Recommended_Lime = FormatNutrient(nutrients.Recommended_Lime, "Recommended_Lime", columnDisplayFormatLookup);
			// The lime type, the Zn and S recommendations and the sampling date are copied as raw
			// text. Only the N, P, K and Lime recommendations above pass through FormatNutrient.
			Recommended_Lime_Type = nutrients.Recommended_Lime_Type;
			Recommended_Zn = nutrients.Recommended_Zn;
			Recommended_S = nutrients.Recommended_S;
			Sampling_Date = nutrients.Sampling_Date;
			// From here to the end of the method, each reading is formatted with a lookup key that
			// matches its property name.
			PH_CaCl2 = FormatNutrient(nutrients.PH_CaCl2, "PH_CaCl2", columnDisplayFormatLookup);
			Organic_Carbon = FormatNutrient(nutrients.Organic_Carbon, "Organic_Carbon", columnDisplayFormatLookup);
			WalkleyBlackOrganicMatter_Percent = FormatNutrient(nutrients.WalkleyBlackOrganicMatter_Percent, "WalkleyBlackOrganicMatter_Percent", columnDisplayFormatLookup);
			Texture2 = nutrients.Texture2;
			NH4 = FormatNutrient(nutrients.NH4, "NH4", columnDisplayFormatLookup);
			P_Colwell = FormatNutrient(nutrients.P_Colwell, "P_Colwell", columnDisplayFormatLookup);
			PBI_PCol = FormatNutrient(nutrients.PBI_PCol, "PBI_PCol", columnDisplayFormatLookup);
			Ca_cmol = FormatNutrient(nutrients.Ca_cmol, "Ca_cmol", columnDisplayFormatLookup);
			Mg_cmol = FormatNutrient(nutrients.Mg_cmol, "Mg_cmol", columnDisplayFormatLookup);
			K_cmol = FormatNutrient(nutrients.K_cmol, "K_cmol", columnDisplayFormatLookup);
			Na_cmol = FormatNutrient(nutrients.Na_cmol, "Na_cmol", columnDisplayFormatLookup);
			GTRI = FormatNutrient(nutrients.GTRI, "GTRI", columnDisplayFormatLookup);
			ECR = FormatNutrient(nutrients.ECR, "ECR", columnDisplayFormatLookup);
			Exchangeable_Acidity = FormatNutrient(nutrients.Exchangeable_Acidity, "Exchangeable_Acidity", columnDisplayFormatLookup);
			Exchangeable_Al = FormatNutrient(nutrients.Exchangeable_Al, "Exchangeable_Al", columnDisplayFormatLookup);
			Exchangeable_H = FormatNutrient(nutrients.Exchangeable_H, "Exchangeable_H", columnDisplayFormatLookup);
			ECE = FormatNutrient(nutrients.ECE, "ECE", columnDisplayFormatLookup);
			TDS = FormatNutrient(nutrients.TDS, "TDS", columnDisplayFormatLookup);
			Mn_Index = FormatNutrient(nutrients.Mn_Index, "Mn_Index", columnDisplayFormatLookup);
			Zn_Index = FormatNutrient(nutrients.Zn_Index, "Zn_Index", columnDisplayFormatLookup);
			TKN = FormatNutrient(nutrients.TKN, "TKN", columnDisplayFormatLookup);
			SAR = FormatNutrient(nutrients.SAR, "SAR", columnDisplayFormatLookup);
			Mg_Sat = FormatNutrient(nutrients.Mg_Sat, "Mg_Sat", columnDisplayFormatLookup);
			Na_Sat = FormatNutrient(nutrients.Na_Sat, "Na_Sat", columnDisplayFormatLookup);
			Excess_Lime_Rating = FormatNutrient(nutrients.Excess_Lime_Rating, "Excess_Lime_Rating", columnDisplayFormatLookup);
			PH_Woodruff_Buffer = FormatNutrient(nutrients.PH_Woodruff_Buffer, "PH_Woodruff_Buffer", columnDisplayFormatLookup);
			EC_Sat_Paste = FormatNutrient(nutrients.EC_Sat_Paste, "EC_Sat_Paste", columnDisplayFormatLookup);
			KCL_Nitrate = FormatNutrient(nutrients.KCL_Nitrate, "KCL_Nitrate", columnDisplayFormatLookup);
			KCL_Ammoniacal = FormatNutrient(nutrients.KCL_Ammoniacal, "KCL_Ammoniacal", columnDisplayFormatLookup);
			Mg_H3A = FormatNutrient(nutrients.Mg_H3A, "Mg_H3A", columnDisplayFormatLookup);
			SoilMoisture_Percent = FormatNutrient(nutrients.SoilMoisture_Percent, "SoilMoisture_Percent", columnDisplayFormatLookup);
			Total_P_ppm = FormatNutrient(nutrients.Total_P_ppm, "Total_P_ppm", columnDisplayFormatLookup);
			Total_Zn_ppm = FormatNutrient(nutrients.Total_Zn_ppm, "Total_Zn_ppm", columnDisplayFormatLookup);
			Total_C_Percent = FormatNutrient(nutrients.Total_C_Percent, "Total_C_Percent", columnDisplayFormatLookup);
			POX_C_ppm = FormatNutrient(nutrients.POX_C_ppm, "POX_C_ppm", columnDisplayFormatLookup);
			PermanentWiltingPoint_Percent = FormatNutrient(nutrients.PermanentWiltingPoint_Percent, "PermanentWiltingPoint_Percent", columnDisplayFormatLookup);
			Total_N_Percent = FormatNutrient(nutrients.Total_N_Percent, "Total_N_Percent", columnDisplayFormatLookup);
			H3A_Nitrate_ppm = FormatNutrient(nutrients.H3A_Nitrate_ppm, "H3A_Nitrate_ppm", columnDisplayFormatLookup);

			P_M3 = FormatNutrient(nutrients.P_M3, "P_M3", columnDisplayFormatLookup);
			S_M3 = FormatNutrient(nutrients.S_M3, "S_M3", columnDisplayFormatLookup);
			Al_M3 = FormatNutrient(nutrients.Al_M3, "Al_M3", columnDisplayFormatLookup);
			B_M3 = FormatNutrient(nutrients.B_M3, "B_M3", columnDisplayFormatLookup);
			Ca_M3 = FormatNutrient(nutrients.Ca_M3, "Ca_M3", columnDisplayFormatLookup);
			Ca_MEQ = FormatNutrient(nutrients.Ca_MEQ, "Ca_MEQ", columnDisplayFormatLookup);
			Cl_SubSoil = FormatNutrient(nutrients.Cl_SubSoil, "Cl_SubSoil", columnDisplayFormatLookup);
			Cu_M3 = FormatNutrient(nutrients.Cu_M3, "Cu_M3", columnDisplayFormatLookup);
			ExcessLime_SubSoil = FormatNutrient(nutrients.ExcessLime_SubSoil, "ExcessLime_SubSoil", columnDisplayFormatLookup);
			Fe_M3 = FormatNutrient(nutrients.Fe_M3, "Fe_M3", columnDisplayFormatLookup);
			Field_Capacity = FormatNutrient(nutrients.Field_Capacity, "Field_Capacity", columnDisplayFormatLookup);
			H_MEQ = FormatNutrient(nutrients.H_MEQ, "H_MEQ", columnDisplayFormatLookup);
			H2O_Ammoniacal_SubSoil = FormatNutrient(nutrients.H2O_Ammoniacal_SubSoil, "H2O_Ammoniacal_SubSoil", columnDisplayFormatLookup);
			H2O_Ammoniacal_d3 = FormatNutrient(nutrients.H2O_Ammoniacal_d3, "H2O_Ammoniacal_d3", columnDisplayFormatLookup);
			IcP_P_M3 = FormatNutrient(nutrients.IcP_P_M3, "IcP_P_M3", columnDisplayFormatLookup);
			K_M3 = FormatNutrient(nutrients.K_M3, "K_M3", columnDisplayFormatLookup);
			K_MEQ = FormatNutrient(nutrients.K_MEQ, "K_MEQ", columnDisplayFormatLookup);
			Mg_M3 = FormatNutrient(nutrients.Mg_M3, "Mg_M3", columnDisplayFormatLookup);
			Mg_MEQ = FormatNutrient(nutrients.Mg_MEQ, "Mg_MEQ", columnDisplayFormatLookup);
			Mn_M3 = FormatNutrient(nutrients.Mn_M3, "Mn_M3", columnDisplayFormatLookup);
			N_Mineralizable = FormatNutrient(nutrients.N_Mineralizable, "N_Mineralizable", columnDisplayFormatLookup);
			Na_H3A = FormatNutrient(nutrients.Na_H3A, "Na_H3A", columnDisplayFormatLookup);
			Na_M3 = FormatNutrient(nutrients.Na_M3, "Na_M3", columnDisplayFormatLookup);
			Na_MEQ = FormatNutrient(nutrients.Na_MEQ, "Na_MEQ", columnDisplayFormatLookup);
			NO3_0_24in = FormatNutrient(nutrients.NO3_0_24in, "NO3_0_24in", columnDisplayFormatLookup);
			NO3_24in_below = FormatNutrient(nutrients.NO3_24in_below, "NO3_24in_below", columnDisplayFormatLookup);
			NO3_d3 = FormatNutrient(nutrients.NO3_d3, "NO3_d3", columnDisplayFormatLookup);
			NO3_d4 = FormatNutrient(nutrients.NO3_d4, "NO3_d4", columnDisplayFormatLookup);
			S_H3A = FormatNutrient(nutrients.S_H3A, "S_H3A", columnDisplayFormatLookup);
			Zn_M3 = FormatNutrient(nutrients.Zn_M3, "Zn_M3", columnDisplayFormatLookup);
			PH_Buffer_Sikora_2 = FormatNutrient(nutrients.PH_Buffer_Sikora_2, "PH_Buffer_Sikora_2", columnDisplayFormatLookup);
			pH_KCL = FormatNutrient(nutrients.pH_KCL, "pH_KCL", columnDisplayFormatLookup);
			T_Value = FormatNutrient(nutrients.T_Value, "T_Value", columnDisplayFormatLookup);
			Al_Sat_Percent = FormatNutrient(nutrients.Al_Sat_Percent, "Al_Sat_Percent", columnDisplayFormatLookup);
			Al_cmol = FormatNutrient(nutrients.Al_cmol, "Al_cmol", columnDisplayFormatLookup);
			S_KCL_ppm = FormatNutrient(nutrients.S_KCL_ppm, "S_KCL_ppm", columnDisplayFormatLookup);
			S_MCP_ppm = FormatNutrient(nutrients.S_MCP_ppm, "S_MCP_ppm", columnDisplayFormatLookup);
			Carbonate_Percent = FormatNutrient(nutrients.Carbonate_Percent, "Carbonate_Percent", columnDisplayFormatLookup);
			P_Environmental_Risk_Index = FormatNutrient(nutrients.P_Environmental_Risk_Index, "P_Environmental_Risk_Index", columnDisplayFormatLookup);
			Grass_Tetany_Risk_Index = FormatNutrient(nutrients.Grass_Tetany_Risk_Index, "Grass_Tetany_Risk_Index", columnDisplayFormatLookup);
			SoilColour = FormatNutrient(nutrients.SoilColour, "SoilColour", columnDisplayFormatLookup);
			K_Colwell = FormatNutrient(nutrients.K_Colwell, "K_Colwell", columnDisplayFormatLookup);
			Ca_MEQ_SatPaste = FormatNutrient(nutrients.Ca_MEQ_SatPaste, "Ca_MEQ_SatPaste", columnDisplayFormatLookup);
			K_MEQ_SatPaste = FormatNutrient(nutrients.K_MEQ_SatPaste, "K_MEQ_SatPaste", columnDisplayFormatLookup);
			Mg_MEQ_SatPaste = FormatNutrient(nutrients.Mg_MEQ_SatPaste, "Mg_MEQ_SatPaste", columnDisplayFormatLookup);
			Na_MEQ_SatPaste = FormatNutrient(nutrients.Na_MEQ_SatPaste, "Na_MEQ_SatPaste", columnDisplayFormatLookup);
			Total_Iron = FormatNutrient(nutrients.Total_Iron, "Total_Iron", columnDisplayFormatLookup);
			Total_Aluminum = FormatNutrient(nutrients.Total_Aluminum, "Total_Aluminum", columnDisplayFormatLookup);
			Total_Sodium = FormatNutrient(nutrients.Total_Sodium, "Total_Sodium", columnDisplayFormatLookup);
			Calcium_pH_Corrected_ppm = FormatNutrient(nutrients.Calcium_pH_Corrected_ppm, "Calcium_pH_Corrected_ppm", columnDisplayFormatLookup);
			CEC_pH_Corrected = FormatNutrient(nutrients.CEC_pH_Corrected, "CEC_pH_Corrected", columnDisplayFormatLookup);
			BaseSaturation = FormatNutrient(nutrients.BaseSaturation, "BaseSaturation", columnDisplayFormatLookup);
			BaseSaturation_pH_Corrected = FormatNutrient(nutrients.BaseSaturation_pH_Corrected, "BaseSaturation_pH_Corrected", columnDisplayFormatLookup);
			P_BSES = FormatNutrient(nutrients.P_BSES, "P_BSES", columnDisplayFormatLookup);
		}

		/// <summary>
		/// Derives the values that need the sample depth or the repository. It must run after the
		/// repository field is set, and in this order: first the formatted depth, then the depth
		/// range parsed from it, then the three pound conversions, then the per-year N values.
		/// </summary>
		private void SetCalculatedNutrientValues(
			IField field,
			List<int> MostRecentThreeNYears,
			long defaultSoilTestDepth0,
			long defaultSoilTestDepth1,
			string defaultSoilTestDepthUnit,
			Dictionary<string, string> columnDisplayFormatLookup,
			List<ISoilTest> allSoilTestsForFieldArea,
			NutrientsSummaryList nutrients)
		{
			// Replaces any earlier SampleDepth with a formatted depth built from the summary's
			// depth text and the default depth pair and unit.
			SampleDepth = SoilTestHelper.CreateFormattedSampleDepth(nutrients.SampleDepth, defaultSoilTestDepth0, defaultSoilTestDepth1, defaultSoilTestDepthUnit);

			(double sampleDepthMin_inches, double sampleDepthMax_inches) = SoilTestHelper.GetSampleDepthInInches(SampleDepth, 8d, 24d);

			// The min and max inches come from parsing the formatted SampleDepth, so the line
			// above must run first. SoilTestHelper.GetSampleDepthInInches is passed 8 and 24 as
			// well. This conversion reads the summary's raw consolidated NO3 and its unit, not the
			// formatted property.
			var NO3_lb = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutrients.NO3_Consolidated, nutrients.NO3_ConsolidatedUnit,
			   sampleDepthMin_inches, sampleDepthMax_inches);
			// Each pound result is formatted under its own _lb key. If the lookup lacks that key,
			// the default display format for that name is used.
			NO3_Consolidated_lb = FormatNutrient(NO3_lb, "NO3_Consolidated_lb", columnDisplayFormatLookup);

			var S_lb = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutrients.S_Consolidated, nutrients.S_ConsolidatedUnit,
			   sampleDepthMin_inches, sampleDepthMax_inches);
			// Sulfur goes through the same conversion with the same depth range, using its own
			// consolidated value and unit.
			S_Consolidated_lb = FormatNutrient(S_lb, "S_Consolidated_lb", columnDisplayFormatLookup);

			var Cl_lb = NutrientWeightPerAcreCalculator.ConvertNutrientToPounds(nutrients.Cl_Consolidated, nutrients.Cl_ConsolidatedUnit,
			   sampleDepthMin_inches, sampleDepthMax_inches);
			// Chloride goes through the same conversion with the same depth range, using its own
			// consolidated value and unit.
			Cl_Consolidated_lb = FormatNutrient(Cl_lb, "Cl_Consolidated_lb", columnDisplayFormatLookup); ;

			// i tracks the position in the year list. Only positions 0, 1 and 2 are stored. With
			// four years, the fourth repository call still runs but its result is discarded. With
			// fewer than three years the remaining N fields stay empty, and with an empty list
			// there are no calls at all.
			int i = 0;
			foreach (var year in MostRecentThreeNYears)
			{
				// Each call receives the field and every soil test for this area, so the
				// repository chooses the tests that apply to the given year.
				var nResult = _fieldRepository.GetNForFieldAreaAndYear(field, allSoilTestsForFieldArea, year);
				// Rounds the repository's text result to zero decimals before storing it.
				nResult = DoubleString_Helper.LimitDecimals(nResult, 0);
				if (i == 0)
				{
					N1 = nResult;
				}
				else if (i == 1)
				{
					N2 = nResult;
				}
				else if (i == 2)
				{
					N3 = nResult;
				}
				i++;
			}
		}

		/// <summary>
		/// The lookup key is the nutrient name in lower case, so "P_Olsen" is looked up as
		/// "p_olsen". The dictionary's keys must be lower case unless its comparer ignores case. On
		/// a miss, SoilTestHelper.DetermineNutrientDisplayFormat picks a format from the name with
		/// a null second argument. Either way, FormatNutrientValue produces the final text.
		/// </summary>
		public static string FormatNutrient(string value, string nutrient, Dictionary<string, string> columnDisplayFormatLookup)
		{
			string response;
			if (columnDisplayFormatLookup.TryGetValue(nutrient.ToLowerInvariant(), out var displayFormat))
			{
				response = SoilTestHelper.FormatNutrientValue(value, displayFormat);
			}
			else
			{
				response = SoilTestHelper.FormatNutrientValue(value, SoilTestHelper.DetermineNutrientDisplayFormat(nutrient, null));
			}
			return response;
		}

		/// <summary>
		/// Returns (name, value) pairs for every public property whose value is not null and not
		/// blank as text, sorted by property name. Unset string columns drop out, while ID and
		/// OrderID always appear because a Guid and an int never print as blank.
		/// </summary>
		public List<(string, string)> GetSortedProperties()
		{
			var comparer = new StringNaturalComparer();
			// Reflection on the type lists the public properties, including ID and OrderID. Fields
			// such as ReportDate and _fieldRepository are not included. StringNaturalComparer
			// decides the sort order instead of plain ordinal order.
			var properties = typeof(ConsolidatedSoilTestResult).GetProperties().OrderBy(p => p.Name, comparer).ToArray();

			// Each call writes this header to the console, and it is not part of the returned
			// list.
			Console.WriteLine("Sorted properties and their values:");
			List<(string, string)> response = new List<(string, string)>();
			foreach (var property in properties)
			{
				// GetValue boxes non-string properties. A string property that was set to null,
				// such as Texture from a null summary value, is skipped here.
				var value = property.GetValue(this);
				if (value != null)
				{
					var valueString = value.ToString();
					// Properties that still hold their empty default, or only whitespace, are left
					// out. That is how columns with no data disappear from the result.
					if (!string.IsNullOrWhiteSpace(valueString))
					{
						response.Add((property.Name, valueString));
					}
				}
			}
			return response;
		}
	}


}
