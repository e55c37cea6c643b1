/*
 * Maps one nutrient result, read from a dynamically typed soil test object, onto a soil test
 * database column. TryImportNutrientResult lowercases the element, value, unit and optional test
 * ID, picks a column by unit first, then by element, and for phosphorus and EC also by test ID.
 * The chosen column goes to SoilTestHelper.AddResult with the header and value lists the caller
 * owns. Combinations it does not handle return false and are logged at Info level through the one
 * static logger, and HasProperty lets a result without a test ID go on with an empty ID.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using CropRecordsPCL.Models;
using NLog;
using JalmeDor.Core.Reports;

namespace CropRecordsClientDB
{
	public partial class SoilTestImporter_Format_Modus : ISoilTestImporter_Format_Modus
	{
		/// <summary>
		/// Static, so every instance of this partial class writes through the same NLog logger
		/// named after the class.
		/// </summary>
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Returns true only when a column was chosen and AddResult was called, and false for any
		/// unhandled unit, element or test ID, each of which is logged. Processing another result
		/// after a false is up to the caller.
		/// </summary>
		private bool TryImportNutrientResult(dynamic nutrientResult, List<SoilTestFormatColumnHeader> columnHeaders, List<string> columnValues)
		{
			bool result = true;

			// Interpolating a null member yields an empty string, but a member that is missing
			// entirely throws at run time, so Element, Value and ValueUnit must exist. Lowercasing
			// makes matching case-insensitive, e.g. Element "Ca" becomes "ca".
			string nutrientResultElement = $"{nutrientResult.Element}".ToLowerInvariant();
			string nutrientResultValue = $"{nutrientResult.Value}".ToLowerInvariant();
			string nutrientResultValueUnit = $"{nutrientResult.ValueUnit}".ToLowerInvariant();
			// The test ID is optional, so it is read only after HasProperty confirms it. Otherwise
			// it is empty, and the test-ID checks below then fail.
			string nutrientResultModusTestID = HasProperty(nutrientResult, "ModusTestID") ? $"{nutrientResult.ModusTestID}".ToLowerInvariant() : "";


			// Unit labels are compared as exact lowercase strings, so spacing variants need their
			// own case labels, as with "meq/100 g" and "meq/100g".
			switch (nutrientResultValueUnit)
			{
				case "ph":
					// The "none" unit below repeats this same pH and buffer pH mapping.
					switch (nutrientResultElement)
					{
						case "ph":
							SoilTestHelper.AddResult(SoilTestDBColumn.pH_1to1Water_pH, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bph":
							SoilTestHelper.AddResult(SoilTestDBColumn.pH_Buffer_pH, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;
				case "ppm":
					switch (nutrientResultElement)
					{
						case "p":
							// Phosphorus in ppm is split into three columns by test ID. For
							// example, ModusTestID "S-P-M3.01.03" lowercases to "s-p-m3.01.03" and
							// goes to the Mehlich 3 column, while an empty or other ID falls to
							// the failure branch.
							if (nutrientResultModusTestID == "x-reported-bray 1")
							{
								SoilTestHelper.AddResult(SoilTestDBColumn.P_Bray1_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							}
							else if (nutrientResultModusTestID == "x-reported-olsen")
							{
								SoilTestHelper.AddResult(SoilTestDBColumn.P_Olsen_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							}
							else if (nutrientResultModusTestID == "s-p-m3.01.03")
							{
								SoilTestHelper.AddResult(SoilTestDBColumn.P_Mehlich3_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							}
							else
							{
								result = false;
								WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							}

							break;
						// These ppm elements ignore the test ID and always go to the UNK columns.
						case "k":
							SoilTestHelper.AddResult(SoilTestDBColumn.K_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "ca":
							SoilTestHelper.AddResult(SoilTestDBColumn.Ca_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "mg":
							SoilTestHelper.AddResult(SoilTestDBColumn.Mg_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "zn":
							SoilTestHelper.AddResult(SoilTestDBColumn.Zn_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "b":
							SoilTestHelper.AddResult(SoilTestDBColumn.B_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "cu":
							SoilTestHelper.AddResult(SoilTestDBColumn.Cu_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "fe":
							SoilTestHelper.AddResult(SoilTestDBColumn.Fe_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "mn":
							SoilTestHelper.AddResult(SoilTestDBColumn.Mn_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "na":
							SoilTestHelper.AddResult(SoilTestDBColumn.Na_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "s":
							SoilTestHelper.AddResult(SoilTestDBColumn.S_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "no3-n":
							SoilTestHelper.AddResult(SoilTestDBColumn.NO3_UNK_ppm, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;
				// Both spellings of percent share one element mapping.
				case "percent":
				case "%":
					switch (nutrientResultElement)
					{
						case "om":
							SoilTestHelper.AddResult(SoilTestDBColumn.OM_UNK_Percent, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bs-ca":
							SoilTestHelper.AddResult(SoilTestDBColumn.BaseSatCa_UNK_Percent, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bs-h":
							SoilTestHelper.AddResult(SoilTestDBColumn.BaseSatH_UNK_Percent, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bs-k":
							SoilTestHelper.AddResult(SoilTestDBColumn.BaseSatK_UNK_Percent, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bs-mg":
							SoilTestHelper.AddResult(SoilTestDBColumn.BaseSatMg_UNK_Percent, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bs-na":
							SoilTestHelper.AddResult(SoilTestDBColumn.BaseSatNa_UNK_Percent, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;
				case "meq/100 g":
				case "meq/100g":
					switch (nutrientResultElement)
					{
						case "cec":
							SoilTestHelper.AddResult(SoilTestDBColumn.CEC_UNK_meq, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;
				case "mmhos/cm":
					switch (nutrientResultElement)
					{
						case "ss": // SatPasteEC
							SoilTestHelper.AddResult(SoilTestDBColumn.EC_SatPaste_UNK, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "ec":
							// EC is accepted only with this exact test ID, and it is written to
							// the same column that "ss" uses.
							if (nutrientResultModusTestID == "s-ec-1:1.03")
							{
								SoilTestHelper.AddResult(SoilTestDBColumn.EC_SatPaste_UNK, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							}
							else
							{
								result = false;
								WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							}
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;

				case "none":
					// Same element-to-column mapping as the "ph" unit, for results that report pH
					// without a unit.
					switch (nutrientResultElement)
					{
						case "ph":
							SoilTestHelper.AddResult(SoilTestDBColumn.pH_1to1Water_pH, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "bph":
							SoilTestHelper.AddResult(SoilTestDBColumn.pH_Buffer_pH, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;
				case "lb/ac":
					// Sulfur and nitrate in lb/ac go to their lbs columns, separate from the ppm
					// columns used for the same elements above.
					switch (nutrientResultElement)
					{
						case "s":
							SoilTestHelper.AddResult(SoilTestDBColumn.S_UNK_lbs, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						case "no3-n":
							SoilTestHelper.AddResult(SoilTestDBColumn.NO3_UNK_lbs, nutrientResultElement, nutrientResultValue, columnHeaders, columnValues);
							break;
						default:
							result = false;
							WriteImportElementFailureLogEntry(nutrientResultElement, nutrientResultValueUnit, nutrientResultModusTestID);
							break;
					}
					break;
				// An unknown unit is logged by itself, without the element or test ID, because no
				// element lookup was tried.
				default:
					result = false;
					WriteImportUnitValueLogEntry(nutrientResultValueUnit);
					break;
			}

			return result;
		}

		/// <summary>
		/// Log line for a unit that matched no case in the outer switch.
		/// </summary>
		private void WriteImportUnitValueLogEntry(string valueUnit)
		{
			WriteLogEntry($"Unhandled soil test import unit: {valueUnit}");
		}

		/// <summary>
		/// Log line for a handled unit whose element, or element and test ID, matched no inner
		/// case.
		/// </summary>
		private void WriteImportElementFailureLogEntry(string element, string valueUnit, string modusTestID)
		{
			WriteLogEntry($"Unhandled soil test import property: {element} value Unit: {valueUnit} test ID: {modusTestID}");
		}
		/// <summary>
		/// Both failure messages go through here, so they share one logger and one level.
		/// </summary>
		private void WriteLogEntry(string logEntry)
		{
			logger.Info(logEntry);
		}

		/// <summary>
		/// ExpandoObject members live in its IDictionary&lt;string, object&gt;, so reflection would
		/// not find them and the key is checked instead. For any other type, reflection looks for a
		/// public property of that exact name. Both checks are case-sensitive, so "modusTestID"
		/// would not match.
		/// </summary>
		private bool HasProperty(dynamic obj, string name)
		{
			Type objType = obj.GetType();

			if (objType == typeof(ExpandoObject))
			{
				return ((IDictionary<string, object>)obj).ContainsKey(name);
			}

			return objType.GetProperty(name) != null;
		}
	}
}
