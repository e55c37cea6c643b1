/*
 * Describes one soil-test CSV layout for the importer. It names the import type, maps each column
 * header to a database column or to NotImported, cleans each line before import, and checks the
 * unit cells of the data lines. The constructor registers PreProcess and sets the headers.
 * PreProcess and LineHasValidUnits both find a cell by looking up a header name's position in
 * ColumnHeaderList, so the order of the header array must match the column order of the file.
 * IsUnitSetValid runs LineHasValidUnits over each line from the first data line and compares its
 * unit cells with _expectedUnits.
 */
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
	/// <summary>
	/// Unlike the other formats in these files, this one supplies a PreProcessInput hook and
	/// overrides IsUnitSetValid.
	/// </summary>
	public class SoilTestFormat_NutriScan3 : SoilTestFormat
	{
		/// <summary>
		/// Maps each unit column's header name to the exact text a valid file must hold in that
		/// cell. LineHasValidUnits compares with !=, which is ordinal and case-sensitive, so "PPM"
		/// or "ppm " with a trailing space fails. "Target Yield Unit" has no "_Unit" suffix because
		/// that is the header's own name. Every key must also be a header in the list, since its
		/// position is looked up there. PreProcess rescales only the value cells, so the "g/kg"
		/// unit cells for iron and aluminium still match after scaling.
		/// </summary>
		readonly Dictionary<string, string> _expectedUnits = new Dictionary<string, string>
		{
			{ "Target Yield Unit", "bu/ac" },
			{ "pH (water)_Unit", "pH Value" },
			{ "Organic matter_Unit", "%" },
			{ "Organic Carbon_Unit", "%" },
			{ "Effective CEC_Unit", "meq/100g" },
			{ "EC_Unit", "mS/cm" },
			{ "Nitrate_Unit", "lb/acre" },
			{ "Potentially Mineralizable Nitrogen_Unit", "ppm" },
			{ "Phosphorus (Olsen)_Unit", "ppm" },
			{ "Phosphorus (Bray-1)_Unit", "ppm" },
			{ "Potassium-(exch.)_Unit", "ppm" },
			{ "Total Sulphur_Unit", "ppm" },
			{ "Calcium (-exch.)_Unit", "ppm" },
			{ "Magnesium (-exch.)_Unit", "ppm" },
			{ "% K of CEC_Unit", "%" },
			{ "% Mg of CEC_Unit", "%" },
			{ "% Ca of CEC_Unit", "%" },
			{ "K/Mg_Unit", "-" },
			{ "Zinc (1M HCL)_Unit", "ppm" },
			{ "Manganese (1M HCL)_Unit", "ppm" },
			{ "Copper (1M HCL)_Unit", "ppm" },
			{ "Boron (hot water)_Unit", "ppm" },
			{ "Total Iron_Unit", "g/kg" },
			{ "Total Aluminium_Unit", "g/kg" },
			{ "Soil moisture_Unit", "%" }
		};

		public SoilTestFormat_NutriScan3()
		{
			ImportType = "NutriScan3";
			// PreProcess is private, so this delegate is the only way code outside this class can
			// reach it. It takes the list of file lines and returns a new one.
			PreProcessInput = PreProcess;

			// Header order sets the cell index that PreProcess and LineHasValidUnits use, so
			// inserting or moving an entry shifts every later lookup. Each analyte from pH (water)
			// to Soil moisture has four columns: the value, mapped to a database column, and its
			// _Unit, _Min and _Max cells, which are all NotImported. The trailing Need/Unit
			// recommendation pairs are not imported either.
			SetColumnHeaders(new SoilTestFormatColumnHeader[]
			{
				new SoilTestFormatColumnHeader("Order ID", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Crop Name", SoilTestDBColumn.Crop),
				new SoilTestFormatColumnHeader("Crop Variety Name", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Crop Class Name", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Device Serial Number", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Target Yield", SoilTestDBColumn.Yield_Target),
				new SoilTestFormatColumnHeader("Target Yield Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Tree Count", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Scanner User Email", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Client Name", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Client Phone", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Client Address", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Client Email", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Client Country", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Order Latitude", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Order Longitude", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Latitude", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Longitude", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Country", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Name", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Description", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Size", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Field Size Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Order Type", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("App Name", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Creation Date", SoilTestDBColumn.SamplingDate),
				new SoilTestFormatColumnHeader("Creation Year", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Sample Description", SoilTestDBColumn.SampleName),
				new SoilTestFormatColumnHeader("QuestionAnswers", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("pH (water)", SoilTestDBColumn.pH_1to1Water_pH),
				new SoilTestFormatColumnHeader("pH (water)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("pH (water)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("pH (water)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Organic matter", SoilTestDBColumn.OM_UNK_Percent),
				new SoilTestFormatColumnHeader("Organic matter_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Organic matter_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Organic matter_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Organic Carbon", SoilTestDBColumn.OrganicC_UNK_Percent),
				new SoilTestFormatColumnHeader("Organic Carbon_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Organic Carbon_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Organic Carbon_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Effective CEC", SoilTestDBColumn.CEC_UNK_meq),
				new SoilTestFormatColumnHeader("Effective CEC_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Effective CEC_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Effective CEC_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("EC", SoilTestDBColumn.EC_UNK_UNK),
				new SoilTestFormatColumnHeader("EC_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("EC_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("EC_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Nitrate", SoilTestDBColumn.NO3_UNK_lbs),
				new SoilTestFormatColumnHeader("Nitrate_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Nitrate_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Nitrate_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potentially Mineralizable Nitrogen", SoilTestDBColumn.EstNRelease_UNK_UNK),
				new SoilTestFormatColumnHeader("Potentially Mineralizable Nitrogen_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potentially Mineralizable Nitrogen_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potentially Mineralizable Nitrogen_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (Olsen)", SoilTestDBColumn.P_Olsen_ppm),
				new SoilTestFormatColumnHeader("Phosphorus (Olsen)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (Olsen)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (Olsen)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (Bray-1)", SoilTestDBColumn.P_Bray1_ppm),
				new SoilTestFormatColumnHeader("Phosphorus (Bray-1)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (Bray-1)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (Bray-1)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potassium-(exch.)", SoilTestDBColumn.K_UNK_ppm),
				new SoilTestFormatColumnHeader("Potassium-(exch.)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potassium-(exch.)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potassium-(exch.)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Sulphur", SoilTestDBColumn.S_UNK_ppm),
				new SoilTestFormatColumnHeader("Total Sulphur_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Sulphur_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Sulphur_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Calcium (-exch.)", SoilTestDBColumn.Ca_UNK_ppm),
				new SoilTestFormatColumnHeader("Calcium (-exch.)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Calcium (-exch.)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Calcium (-exch.)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Magnesium (-exch.)", SoilTestDBColumn.Mg_UNK_ppm),
				new SoilTestFormatColumnHeader("Magnesium (-exch.)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Magnesium (-exch.)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Magnesium (-exch.)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% K of CEC", SoilTestDBColumn.BaseSatK_UNK_Percent),
				new SoilTestFormatColumnHeader("% K of CEC_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% K of CEC_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% K of CEC_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% Mg of CEC", SoilTestDBColumn.BaseSatMg_UNK_Percent),
				new SoilTestFormatColumnHeader("% Mg of CEC_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% Mg of CEC_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% Mg of CEC_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% Ca of CEC", SoilTestDBColumn.BaseSatCa_UNK_Percent),
				new SoilTestFormatColumnHeader("% Ca of CEC_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% Ca of CEC_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("% Ca of CEC_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("K/Mg", SoilTestDBColumn.KtoMg_UNK_Ratio),
				new SoilTestFormatColumnHeader("K/Mg_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("K/Mg_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("K/Mg_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Zinc (1M HCL)", SoilTestDBColumn.Zn_UNK_ppm),
				new SoilTestFormatColumnHeader("Zinc (1M HCL)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Zinc (1M HCL)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Zinc (1M HCL)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Manganese (1M HCL)", SoilTestDBColumn.Mn_UNK_ppm),
				new SoilTestFormatColumnHeader("Manganese (1M HCL)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Manganese (1M HCL)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Manganese (1M HCL)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Copper (1M HCL)", SoilTestDBColumn.Cu_UNK_ppm),
				new SoilTestFormatColumnHeader("Copper (1M HCL)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Copper (1M HCL)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Copper (1M HCL)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Boron (hot water)", SoilTestDBColumn.B_UNK_ppm),
				new SoilTestFormatColumnHeader("Boron (hot water)_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Boron (hot water)_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Boron (hot water)_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Iron", SoilTestDBColumn.TotalFe_UNK_ppm),
				new SoilTestFormatColumnHeader("Total Iron_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Iron_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Iron_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Aluminium", SoilTestDBColumn.TotalAl_UNK_ppm),
				new SoilTestFormatColumnHeader("Total Aluminium_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Aluminium_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Total Aluminium_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Soil moisture", SoilTestDBColumn.Moisture_UNK_Percent),
				new SoilTestFormatColumnHeader("Soil moisture_Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Soil moisture_Min", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Soil moisture_Max", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Nitrogen (N) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Nitrogen (N) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (P2O5) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Phosphorus (P2O5) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potassium (K2O) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Potassium (K2O) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Magnesium oxide (MgO) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Magnesium oxide (MgO) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Calcium oxide (CaO) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Calcium oxide (CaO) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Sulphur (S) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Sulphur (S) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Zinc (Zn) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Zinc (Zn) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Iron (Fe) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Iron (Fe) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Copper (Cu) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Copper (Cu) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Manganese (Mn) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Manganese (Mn) Unit", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Boron (B) Need", SoilTestDBColumn.NotImported),
				new SoilTestFormatColumnHeader("Boron (B) Unit", SoilTestDBColumn.NotImported)
			});
		}

		/// <summary>
		/// Returns a new list with one output line per input line, in the same order, and leaves
		/// the input list as it was. If a line's iron or aluminium cell does not parse as a number,
		/// as with header text or an empty cell, that line passes through with only its bracketed
		/// text removed.
		/// </summary>
		List<string> PreProcess(List<string> importFileLines)
		{
			var cleanedFile = new List<string>();
			foreach (var line in importFileLines)
			{
				// Total iron and aluminium come in g/kg (see _expectedUnits) but fill ppm columns,
				// so their values are scaled by 1000 here.
				var cells = RemoveJsonObjects(line).Split(",");
				// Both names must match entries in the header list exactly. FindIndex returns -1
				// for an unknown name, -1 passes the length check below, and cells[-1] would then
				// throw.
				foreach (var column in new[] { "Total Iron", "Total Aluminium" })
				{
					var index = ColumnHeaderList.FindIndex(x => x.ColumnName == column);
					// The length check leaves a short line unchanged instead of throwing.
					// NumberStyles.Float with the invariant culture accepts surrounding
					// whitespace, a leading sign, a '.' decimal point and an exponent, but no
					// thousands separator. Example: "2.5" parses to 2.5m. Times 1000 that gives
					// 2500.0m, because decimal multiplication keeps the one-place scale, and it is
					// written back as "2500.0".
					if (index < cells.Length && decimal.TryParse(cells[index], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var gPerKg))
						cells[index] = (gPerKg * 1000).ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				// Cells keep their positions, except where RemoveJsonObjects took out commas that
				// sat inside brackets.
				cleanedFile.Add(string.Join(",", cells));
			}
			return cleanedFile;
		}

		/// <summary>
		/// Deletes bracketed text so that commas inside it are not read as cell separators. Both
		/// patterns are greedy, so on one line each removes everything from the first opening
		/// bracket to the last closing one, including any cells between two separate bracketed
		/// groups. Example: a,[1,2],b,{"x":1} becomes a,,b, because square brackets are removed
		/// first, then curly ones. A line with an opening bracket but no matching closing one is
		/// left unchanged by that pattern.
		/// </summary>
		static string RemoveJsonObjects(string csv)
		{
			var removedSquareBracketsCSV = Regex.Replace(csv, @"\[.*\]", "");
			var removedCurlyBracketsCSV = Regex.Replace(removedSquareBracketsCSV, @"\{.*\}", "");

			return removedCurlyBracketsCSV;
		}

		/// <summary>
		/// Returns false at the first line, from dataLineNumber to the end, whose unit cells do not
		/// all match. Lines before dataLineNumber are not checked. If dataLineNumber is at or past
		/// the end of the list, the loop does not run and the result is true. Unlike PreProcess,
		/// this path splits lines as given, without RemoveJsonObjects.
		/// </summary>
		public override bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
		{
			var length = fileLines.Count;
			for (int i = dataLineNumber; i < length; i++)
			{
				var line = fileLines[i];
				if (!LineHasValidUnits(line))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Checks every key of _expectedUnits against one line; one mismatch is enough to reject
		/// it.
		/// </summary>
		private bool LineHasValidUnits(string line)
		{
			var lineAsArray = line.Split(",");
			foreach (var key in _expectedUnits.Keys)
			{
				// The index comes from the header list, not from the file's own header row. A
				// header missing from ColumnHeaderList gives -1, which throws; a short line gives an
				// index past the end, which returns false.
				int index = ColumnHeaderList.FindIndex(x => x.ColumnName == key);
				// Example: if the Nitrate_Unit cell reads "ppm" instead of "lb/acre", this returns
				// false and IsUnitSetValid rejects the file.
				if (index >= lineAsArray.Length || lineAsArray[index] != _expectedUnits[key]){ return false; }
			}

			// Reached only when every expected unit cell matched exactly.
			return true;
		}
	}
}
