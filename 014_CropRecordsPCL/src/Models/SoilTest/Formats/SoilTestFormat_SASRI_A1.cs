/*
 * Describes the SASRI (A) soil-test CSV layout for the shared SoilTestFormat import code. The
 * constructor pairs 25 expected header names with the database columns their values feed. It also
 * sets the flags for an exact column count, comments and one units line. IsUnitSetValid then
 * compares the units row, split on commas and trimmed, with a fixed list of 25 unit strings, one
 * per header in the same order.
 */
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models.SoilTest.Formats;

/// <summary>
/// Declares no fields of its own; everything it configures is held in the inherited properties the
/// constructor assigns.
/// </summary>
public class SoilTestFormat_SASRI_A1 : SoilTestFormat
{
	#region Private Properties
	#endregion

	#region Constructors
	public SoilTestFormat_SASRI_A1()
	{
		// The "(A)" label is the only ImportType difference from the B layout, which maps 39
		// columns instead of 25.
		ImportType = "SASRI (A)";
		ExactNumberOfColumns = true;
		ContainsComments = true;			// A comment string list is returned in the GetCast command
		UnitsLineCount = 1;				// Tell the reading method that the 2nd line contains units

		SetColumnHeaders(
		[
			new SoilTestFormatColumnHeader("Lab ID", SoilTestDBColumn.SampleID),
			new SoilTestFormatColumnHeader("SampleID", SoilTestDBColumn.SampleName),
			new SoilTestFormatColumnHeader("Depth cms", SoilTestDBColumn.SampleDepth),
			new SoilTestFormatColumnHeader("pH CaCl2", SoilTestDBColumn.pH_1to1Water_pH),

			new SoilTestFormatColumnHeader("Phosphorus", SoilTestDBColumn.P_UNK_ppm),
			new SoilTestFormatColumnHeader("Potassium", SoilTestDBColumn.K_UNK_ppm),
			new SoilTestFormatColumnHeader("Calcium", SoilTestDBColumn.Ca_UNK_ppm),
			new SoilTestFormatColumnHeader("Magnesium", SoilTestDBColumn.Mg_UNK_ppm),
			new SoilTestFormatColumnHeader("Sodium", SoilTestDBColumn.Na_UNK_ppm),
			new SoilTestFormatColumnHeader("Exch. Acidity", SoilTestDBColumn.Acidity_KCl_meq),
			new SoilTestFormatColumnHeader("Tot. Cations", SoilTestDBColumn.CEC_UNK_meq),
			new SoilTestFormatColumnHeader("Acid Sat", SoilTestDBColumn.AciditySaturation_UNK_Percent),
			new SoilTestFormatColumnHeader("Exch. Sodium", SoilTestDBColumn.BaseSatNa_UNK_Percent),

			new SoilTestFormatColumnHeader("Ca/ Mg", SoilTestDBColumn.CatoMg_UNK_Ratio),
			new SoilTestFormatColumnHeader("Zinc", SoilTestDBColumn.Zn_UNK_ppm),
			new SoilTestFormatColumnHeader("Copper", SoilTestDBColumn.Cu_UNK_ppm),
			new SoilTestFormatColumnHeader("Manganese", SoilTestDBColumn.Mn_UNK_ppm),
			new SoilTestFormatColumnHeader("Iron", SoilTestDBColumn.Fe_UNK_ppm),
			new SoilTestFormatColumnHeader("Clay MIR", SoilTestDBColumn.Clay_MIR_Percent),
			new SoilTestFormatColumnHeader("OM MIR", SoilTestDBColumn.OM_MIR_Percent),
			new SoilTestFormatColumnHeader("N.Category", SoilTestDBColumn.N_Category),
			new SoilTestFormatColumnHeader("NVolatilization", SoilTestDBColumn.N_Volatilization),

			new SoilTestFormatColumnHeader("Volume Weight", SoilTestDBColumn.BulkDensity_UNK_gcm3),
			new SoilTestFormatColumnHeader("Reserve K", SoilTestDBColumn.ReserveK_UNK_ppm),
			new SoilTestFormatColumnHeader("Sulphur", SoilTestDBColumn.S_UNK_ppm)
		]);
	}
	#endregion

	#region Public Methods

	public override bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
	{
		// Holds 25 entries, so entry n is the unit expected under header n: "Lower_limit" sits
		// under "Depth cms", the blank at position 14 under "Ca/ Mg", and "cat" under
		// "N.Category".
		var unitsList = new List<string>()
		{
			"", "", "Lower_limit", "",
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
			"%", "%",
			"cat",
			"%",
			"g/mL",
			"cmol/L",
			"mg/L",
		};

		// Splits on every comma with no quote handling and trims each piece, so " mg/L " matches
		// "mg/L", while a trailing comma adds a 26th empty entry.
		var firstHeaderList = fileLines[dataLineNumber].Split(",".ToCharArray()).Select(p => p.Trim()).ToList();
		return ListHelper.AreListsEqual(unitsList,firstHeaderList);
	}
	#endregion
}
