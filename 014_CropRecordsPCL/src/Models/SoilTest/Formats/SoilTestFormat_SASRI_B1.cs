/*
 * Describes the SASRI (B) soil-test CSV layout for the shared SoilTestFormat import code. The
 * constructor pairs 39 expected header names with their database columns and sets the flags for an
 * exact column count, comments and one units line. IsUnitSetValid then checks the units row
 * against a fixed list of 39 unit strings, one per header in order. The first 26 columns feed the
 * same database columns as the A layout, with Silicon inserted after Iron, though several header
 * texts differ. Texture, organic matter, yield target, crop and recommendation columns follow
 * them.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.Formats;

public class SoilTestFormat_SASRI_B1 : SoilTestFormat
{
	#region Private Properties
	#endregion

	#region Constructors
	public SoilTestFormat_SASRI_B1()
	{
		// Differs from the A layout's ImportType only in the letter.
		ImportType = "SASRI (B)";
		ExactNumberOfColumns = true;
		ContainsComments = true;			// A comment string list is returned in the GetCast command
		UnitsLineCount = 1;					// Tell the reading method there are two headers

		// Headers such as "Sample Number", "Field" and "Depth" take the place of A's "Lab ID",
		// "SampleID" and "Depth cms" while feeding the same SampleID, SampleName and SampleDepth
		// columns.
		SetColumnHeaders(
		[
			new SoilTestFormatColumnHeader("Sample Number", SoilTestDBColumn.SampleID),
			new SoilTestFormatColumnHeader("Field", SoilTestDBColumn.SampleName),
			new SoilTestFormatColumnHeader("Depth", SoilTestDBColumn.SampleDepth),
			new SoilTestFormatColumnHeader("pH CaCl2", SoilTestDBColumn.pH_1to1Water_pH),
			new SoilTestFormatColumnHeader("Phosphorus", SoilTestDBColumn.P_UNK_ppm),
			new SoilTestFormatColumnHeader("Potassium", SoilTestDBColumn.K_UNK_ppm),
			new SoilTestFormatColumnHeader("Calcium", SoilTestDBColumn.Ca_UNK_ppm),
			new SoilTestFormatColumnHeader("Magnesium", SoilTestDBColumn.Mg_UNK_ppm),
			new SoilTestFormatColumnHeader("Sodium", SoilTestDBColumn.Na_UNK_ppm),
			new SoilTestFormatColumnHeader("Exch. Acidity", SoilTestDBColumn.Acidity_KCl_meq),
			new SoilTestFormatColumnHeader("Tot. Cations", SoilTestDBColumn.CEC_UNK_meq),
			new SoilTestFormatColumnHeader("Acid Sat", SoilTestDBColumn.AciditySaturation_UNK_Percent),
			new SoilTestFormatColumnHeader("Exch. Sodium % (ESP)", SoilTestDBColumn.BaseSatNa_UNK_Percent),

			new SoilTestFormatColumnHeader("Ca/Mg", SoilTestDBColumn.CatoMg_UNK_Ratio),
			new SoilTestFormatColumnHeader("Zinc", SoilTestDBColumn.Zn_UNK_ppm),
			new SoilTestFormatColumnHeader("Copper", SoilTestDBColumn.Cu_UNK_ppm),
			new SoilTestFormatColumnHeader("Manganese", SoilTestDBColumn.Mn_UNK_ppm),
			new SoilTestFormatColumnHeader("Iron", SoilTestDBColumn.Fe_UNK_ppm),
			new SoilTestFormatColumnHeader("Silicon (Supplementary)", SoilTestDBColumn.Si_UNK_ppm),
			new SoilTestFormatColumnHeader("Clay MIR", SoilTestDBColumn.Clay_MIR_Percent),
			new SoilTestFormatColumnHeader("OM MIR", SoilTestDBColumn.OM_MIR_Percent),
			new SoilTestFormatColumnHeader("N.Category", SoilTestDBColumn.N_Category),
			new SoilTestFormatColumnHeader("NVolatilization", SoilTestDBColumn.N_Volatilization),

			new SoilTestFormatColumnHeader("Volume Weight", SoilTestDBColumn.BulkDensity_UNK_gcm3),
			new SoilTestFormatColumnHeader("Reserve K", SoilTestDBColumn.ReserveK_UNK_ppm),
			new SoilTestFormatColumnHeader("Sulphur", SoilTestDBColumn.S_UNK_ppm),
			new SoilTestFormatColumnHeader("Clay", SoilTestDBColumn.Clay_UNK_Percent),
			new SoilTestFormatColumnHeader("Silt", SoilTestDBColumn.Silt_UNK_Percent),
			new SoilTestFormatColumnHeader("Sand", SoilTestDBColumn.Sand_UNK_Percent),
			new SoilTestFormatColumnHeader("Organic Matter", SoilTestDBColumn.OM_UNK_Percent),

			new SoilTestFormatColumnHeader("Yield Target", SoilTestDBColumn.Yield_Target),
			new SoilTestFormatColumnHeader("Crop", SoilTestDBColumn.Crop),
			new SoilTestFormatColumnHeader("N", SoilTestDBColumn.Recommended_N),
			new SoilTestFormatColumnHeader("P", SoilTestDBColumn.Recommended_P),
			new SoilTestFormatColumnHeader("K", SoilTestDBColumn.Recommended_K),
			new SoilTestFormatColumnHeader("Lime", SoilTestDBColumn.Recommended_Lime),
			new SoilTestFormatColumnHeader("Lime type", SoilTestDBColumn.Recommended_Lime_Type),
			new SoilTestFormatColumnHeader("Zinc Required?", SoilTestDBColumn.Recommended_Zn),
			new SoilTestFormatColumnHeader("Sulphur Required?", SoilTestDBColumn.Recommended_S)
		]);
	}
	#endregion

	#region Public Methods

	public override bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
	{
		// Holds 39 entries matching the 39 headers by position. The four leading blanks cover the
		// sample, depth and pH columns; unlike A, position 2 is blank rather than "Lower_limit".
		// "tons cane/ha" sits under "Yield Target", the three "kg/ha" entries under N, P and K,
		// and "t/ha" under Lime.
		var unitsList = new List<string>()
		{
			"", "", "", "",
			"mg/L",
			"mg/L",
			"mg/L",
			"mg/L",
			"mg/L",
			"cmol/L",
			"cmol/L",
			"%", "%",
			"",
			"mg/L",
			"mg/L",
			"mg/L",
			"mg/L",
			"mg/L",
			"%", "%",
			"cat",
			"%",
			"g/mL",
			"cmol/L",
			"mg/L",
			"%", "%", "%", "%",
			"tons cane/ha",
			"",
			"kg/ha", "kg/ha", "kg/ha", "t/ha", "",
			"", ""
		};

		// Uses the same split-and-trim as the A layout, so a quoted field holding a comma would
		// split into two entries and shift every later one.
		var firstHeaderList = fileLines[dataLineNumber].Split(",".ToCharArray()).Select(p => p.Trim()).ToList();
		return ListHelper.AreListsEqual(unitsList,firstHeaderList);
	}
	#endregion
}
