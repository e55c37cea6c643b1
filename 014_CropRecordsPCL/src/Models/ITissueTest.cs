/*
 * Declares one tissue test result for a field and a tissue test field area: lab and report
 * numbers, growth stage, crop and import details. For each nutrient it holds text values with
 * high, low and interpretation entries. Every measurement is a string, so callers parse before
 * comparing. Load, Save and Delete return bool and RowID returns a Guid.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsPCL.Models
{
	// IMPLEMENTED in v 1.03.03.01+
	public interface ITissueTest
	{
		/// <summary>
		/// Each nutrient uses four strings sharing a prefix, as in Al_ppm, Al_ppm_High, Al_ppm_Low
		/// and Al_Interp; all are text, so comparing any two of them needs parsing first.
		/// </summary>
		string Al_Interp { get; set; }
		string Al_ppm { get; set; }
		string Al_ppm_High { get; set; }
		string Al_ppm_Low { get; set; }
		string B_Interp { get; set; }
		string B_ppm { get; set; }
		string B_ppm_High { get; set; }
		string B_ppm_Low { get; set; }
		string Ca_Interp { get; set; }
		string Ca_Percent { get; set; }
		string Ca_Percent_High { get; set; }
		string Ca_Percent_Low { get; set; }
		string Cl_Interp { get; set; }
		string Cl_Percent { get; set; }
		string Cl_Percent_High { get; set; }
		string Cl_Percent_Low { get; set; }
		string Crop { get; set; }
		string Cu_Interp { get; set; }
		string Cu_ppm { get; set; }
		string Cu_ppm_High { get; set; }
		string Cu_ppm_Low { get; set; }
		string Fe_Interp { get; set; }
		string Fe_ppm { get; set; }
		string Fe_ppm_High { get; set; }
		string Fe_ppm_Low { get; set; }
		/// <summary>
		/// IField and ITissueTestFieldArea are get-only while FieldID and TissueTestFieldAreaID are
		/// settable, so through this interface the link can only change by ID.
		/// </summary>
		IField IField { get; }
		Guid FieldID { get; set; }
		Guid GPSLocationID { get; set; }
		string GrowthStage { get; set; }
		DateTime ImportDate { get; set; }
		string ImportDescription { get; set; }
		/// <summary>
		/// Unlike IField, the importing contact is settable both as an object and as
		/// ImportedByFarmContactID, so setting only one can leave the two disagreeing.
		/// </summary>
		IFarmContact IImportedByFarmContact { get; set; }
		Guid ImportedByFarmContactID { get; set; }
		string ImportFileName { get; set; }
		string ImportPath { get; set; }
		string ImportType { get; set; }
		string K_Interp { get; set; }
		string K_Percent { get; set; }
		string K_Percent_High { get; set; }
		string K_Percent_Low { get; set; }
		string LabNumber { get; set; }
		string Mg_Interp { get; set; }
		string Mg_Percent { get; set; }
		string Mg_Percent_High { get; set; }
		string Mg_Percent_Low { get; set; }
		string Mn_Interp { get; set; }
		string Mn_ppm { get; set; }
		string Mn_ppm_High { get; set; }
		string Mn_ppm_Low { get; set; }
		string Mo_Interp { get; set; }
		string Mo_ppm { get; set; }
		string Mo_ppm_High { get; set; }
		string Mo_ppm_Low { get; set; }
		string N_Interp { get; set; }
		string N_Percent { get; set; }
		string N_Percent_High { get; set; }
		string N_Percent_Low { get; set; }
		/// <summary>
		/// Nitrogen appears in three separate groups, N_Percent, N1_ppm and NO3N_ppm, each with its
		/// own bounds and interpretation strings.
		/// </summary>
		string N1_Interp { get; set; }
		string N1_ppm { get; set; }
		string N1_ppm_High { get; set; }
		string N1_ppm_Low { get; set; }
		string Na_Interp { get; set; }
		string Na_Percent { get; set; }
		string Na_Percent_High { get; set; }
		string Na_Percent_Low { get; set; }
		string NO3N_Interp { get; set; }
		string NO3N_ppm { get; set; }
		string NO3N_ppm_High { get; set; }
		string NO3N_ppm_Low { get; set; }
		string P_Interp { get; set; }
		string P_Percent { get; set; }
		string P_Percent_High { get; set; }
		string P_Percent_Low { get; set; }
		/// <summary>
		/// ReportDateString and ReportTimeString are get-only text forms beside the settable
		/// ReportDate.
		/// </summary>
		DateTime ReportDate { get; set; }
		string ReportDateString { get; }
		string ReportNumber { get; set; }
		string ReportTimeString { get; }
		/// <summary>
		/// Holds results as one JSON string alongside the individual properties; nothing here keeps
		/// it in step with them.
		/// </summary>
		string Result_JSON { get; set; }
		string S_Interp { get; set; }
		string S_Percent { get; set; }
		string S_Percent_High { get; set; }
		string S_Percent_Low { get; set; }
		string SampleID { get; set; }
		ITissueTestFieldArea ITissueTestFieldArea { get; }
		Guid TissueTestFieldAreaID { get; set; }
		Guid TissueTestID { get; set; }
		Guid TissueTestSampleNameID { get; set; }
		string Zn_Interp { get; set; }
		string Zn_ppm { get; set; }
		string Zn_ppm_High { get; set; }
		string Zn_ppm_Low { get; set; }
		/// <summary>
		/// Takes a caller-supplied List&lt;string&gt; instead of returning one, so the caller owns
		/// the list and decides whether it starts empty.
		/// </summary>
		void AddValuesToList(List<string> list);
		bool Delete();
		bool Delete(bool AddRevision);
		/// <summary>
		/// Load and LoadTissueTest both take the same kind of Guid and return bool.
		/// </summary>
		bool Load(Guid TissueTestIDToLoad);
		bool LoadTissueTest(Guid TissueTestIDToLoad);
		Guid RowID();
		bool Save();

	}
}
