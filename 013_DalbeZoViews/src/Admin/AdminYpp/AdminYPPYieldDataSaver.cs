/*
 * Writes fetched YPP yield data to a CSV file with a fixed 32-column layout. SaveYieldDataAsCSV
 * flattens the farm, field, crop-planting and zone-yield hierarchy so that each zone-yield entry
 * becomes one row, repeating its parent farm, field and planting values. Rows are built through
 * the internal YPPCSVRow class, whose ToColumns output is matched to the heading list by position.
 * The file is written once, after all rows have been added.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using RenraTec.CSV;

namespace DalbeZo.Views.Admin.AdminYpp;

#region

[SRDISingleton]
public class AdminYPPYieldDataSaver
{

	public bool SaveYieldDataAsCSV(string filePath, AdminYppGetYieldDataResultDTO yieldDataResult)
	{
		CRCSV csv = new CRCSV();

		// This order must match YPPCSVRow.ToColumns item for item; adding or moving a heading
		// without the same change there shifts every later column.
		List<string> csvColumns = new List<string>(){
			"FarmID",
			"FarmName",
			"FieldID",
			"FieldName",
			"CropPlantingID",
			"Crop",
			"CropVariety",
			"CropYear",
			"CropPlantingZoneYieldID",
			"Zone",
			"YieldAverage",
			"YieldStdDev",
			"YieldMin",
			"YieldMax",
			"PercentOfFieldAverage",
			"ZoneAcres",
			"YieldGoal",
			"YieldUnit",
			"N",
			"P",
			"K",
			"S",
			"OM",
			"pH",
			"Cu",
			"Zn",
			"Salinity",
			"Stability",
			"Expenses",
			"Income",
			"Profit",
			"Expected Profit",
		};

		csv.AddHeadings(csvColumns);

		// Two farms, each with one field holding one planting of three zones, produce six data
		// rows, while a planting with no zone yields adds none. yieldDataResult and its nested
		// lists are dereferenced without null checks.
		foreach (var farm in yieldDataResult.Farms)
		{
			foreach (var field in farm.Fields)
			{
				foreach (var cropPlanting in field.CropPlantings)
				{
					foreach (var cropPlantingZoneYieldID in cropPlanting.CropPlantingZoneYields)
					{
						var ypRow = new YPPCSVRow()
						{
							FarmID = farm.FarmID,
							FarmName = farm.FarmName,
							FieldID = field.FieldID,
							FieldName = field.FieldName,
							CropPlantingID = cropPlanting.CropPlantingID,
							Crop = cropPlanting.Crop,
							CropVariety = cropPlanting.Variety,
							CropYear = cropPlanting.CropYear,
							CropPlantingZoneYieldID = cropPlantingZoneYieldID.CropPlantingZoneYieldID,
							Zone = cropPlantingZoneYieldID.Zone,
							YieldAverage = cropPlantingZoneYieldID.YieldAverage,
							YieldStdDev = cropPlantingZoneYieldID.YieldStdDev,
							YieldMin = cropPlantingZoneYieldID.YieldMin,
							YieldMax = cropPlantingZoneYieldID.YieldMax,
							PercentOfFieldAverage = cropPlantingZoneYieldID.PercentOfFieldAverage,
							ZoneAcres = cropPlantingZoneYieldID.ZoneAcres,
							YieldGoal = cropPlantingZoneYieldID.YieldGoal,
							YieldUnit = cropPlantingZoneYieldID.YieldUnit,
							N = cropPlantingZoneYieldID.N,
							P = cropPlantingZoneYieldID.P,
							K = cropPlantingZoneYieldID.K,
							S = cropPlantingZoneYieldID.S,
							OM = cropPlantingZoneYieldID.OM,
							pH = cropPlantingZoneYieldID.pH,
							Cu = cropPlantingZoneYieldID.Cu,
							Zn = cropPlantingZoneYieldID.Zn,
							Salinity = cropPlantingZoneYieldID.Salinity,
							Stability = cropPlantingZoneYieldID.Stability,
							Expenses = cropPlantingZoneYieldID.Expenses,
							Income = cropPlantingZoneYieldID.Income,
							Profit = cropPlantingZoneYieldID.Profit,
							ExpectedProfit = cropPlantingZoneYieldID.ExpectedProfit

						};
						var columnData = ypRow.ToColumns();
						csv.AddRow(columnData);
					}
				}
			}
		}
		// The file is saved once, after every row has been added.
		csv.Save(filePath);


		// Returns true whenever execution reaches this line; there is no false path, and any
		// exception from the CSV calls propagates to the caller.
		return true;
	}




}

/// <summary>
/// Flat holder for one CSV row; its string members default to empty, so an unset string writes as
/// an empty cell rather than null.
/// </summary>
internal class YPPCSVRow
{
	public Guid FarmID { get; set; } = Guid.Empty;
	public string FarmName { get; set; } = "";
	public Guid FieldID { get; set; } = Guid.Empty;
	public string FieldName { get; set; } = "";
	public Guid CropPlantingID { get; set; } = Guid.Empty;
	public string Crop { get; set; } = "";
	public string CropVariety { get; set; } = "";
	public int CropYear { get; set; }
	public Guid CropPlantingZoneYieldID { get; set; } = Guid.Empty;
	public string Zone { get; set; } = "";
	public double YieldAverage { get; set; }
	public double YieldStdDev { get; set; }
	public double YieldMin { get; set; }
	public double YieldMax { get; set; }
	public double PercentOfFieldAverage { get; set; }
	public double ZoneAcres { get; set; }
	public double YieldGoal { get; set; }
	public string YieldUnit { get; set; } = "";
	public string N { get; set; } = "";
	public string P { get; set; } = "";
	public string K { get; set; } = "";
	public string S { get; set; } = "";
	public string OM { get; set; } = "";
	public string pH { get; set; } = "";
	public string Cu { get; set; } = "";
	public string Zn { get; set; } = "";
	public string Salinity { get; set; } = "";
	public string Stability { get; set; } = "";
	public string Expenses { get; set; } = "";
	public string Income { get; set; } = "";
	public string Profit { get; set; } = "";
	public string ExpectedProfit { get; set; } = "";

	public List<string> ToColumns()
	{
		// Numbers are converted with parameterless ToString, so doubles follow the current
		// culture; for example, 12.5 is written as 12,5 under a culture whose decimal separator is
		// a comma.
		return new List<string>(){
				FarmID.ToString(),
				FarmName,
				FieldID.ToString(),
				FieldName,
				CropPlantingID.ToString(),
				Crop,
				CropVariety,
				CropYear.ToString(),
				CropPlantingZoneYieldID.ToString(),
				Zone.ToString(),
				YieldAverage.ToString(),
				YieldStdDev.ToString(),
				YieldMin.ToString(),
				YieldMax.ToString(),
				PercentOfFieldAverage.ToString(),
				ZoneAcres.ToString(),
				YieldGoal.ToString(),
				YieldUnit,
				N,
				P,
				K,
				S,
				OM,
				pH,
				Cu,
				Zn,
				Salinity,
				Stability,
				Expenses,
				Income,
				Profit,
				ExpectedProfit,
		};
	}
}
#endregion
