using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
#if !TIZEN1
using System.Data.SQLite;
#endif
using CropRecordsPCL.Reports;
using System.Linq;
using System.Net.Http;
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR.Client;
using System.Text.Json;
using RenraTec.CSV;

namespace CropRecordsClientDB.Models
{
	public class PlantStandCSVExporter
	{
		private ClientDeviceUser clientDeviceUser;
		private DBInfo dbinfo;
		public PlantStandCSVExporter(ClientDeviceUser clientDeviceUser, DBInfo dbinfo)
		{
			this.clientDeviceUser=clientDeviceUser;
			this.dbinfo=dbinfo;
		}
		public bool Export(string filePath, int cropYear, bool allFarms, bool allCrops, List<Farm_Desktop> farms, List<Crop> crops)
		{
			List<PlantStandCSVExporter_Row>     rows = new List<PlantStandCSVExporter_Row>();

			List<Farm_Desktop>      selectedFarms = farms;
			if (allFarms)
				selectedFarms = ClientDeviceUserManager.Farms(clientDeviceUser, true, false, true);

			List<Crop>          selectedCrops = crops;

			foreach (Farm_Desktop farm in selectedFarms)
			{
				foreach (CropPlanting cropPlanting in Farm_Manager.GetCropPlantingsForCropYear(farm, cropYear))
				{
					Field field = cropPlanting.Field;

					bool    doit = allCrops;
					if (!allCrops)
					{
						foreach (CropPlantingVariety cropPlantingVariety in CropPlantingManager.Varieties(cropPlanting))
						{
							CropVariety     cropVariety = cropPlantingVariety.CropVariety;

							if (cropVariety != null)
							{
								if (selectedCrops.Any(t => t.CropID==cropVariety.CropID))
									doit = true;
							}
						}
					}

					if (doit)
					{
						List<PlantStandObservation>     observations = FieldManager.PlantStandObservations(field).Where(t => t.CropPlantingID==cropPlanting.CropPlantingID).ToList();

						foreach (PlantStandObservation observation in observations)
						{
							PlantStandCSVExporter_Row       row = new PlantStandCSVExporter_Row();

							row.FarmName = farm.FarmName;
							row.FieldName = field.FieldName;
							row.LandLocation = field.LandLocation;
							row.Crop = CropPlantingManager.CropsPlantedString(cropPlanting);
							row.CropAndVarietyPlantedString = cropPlanting.CropsAndVarietiesPlantedString();
							row.CropYear = cropPlanting.CropYear.ToString();
							row.FarmContact = observation.FarmContact?.Contact?.FullName ?? "";
							row.PlantStandUnit = observation.PlantStandUnit;
							if (string.IsNullOrWhiteSpace(row.PlantStandUnit))
							{
								row.PlantStandUnit = IPlantStandObservation_Manager.GetPlantStandUnit(cropPlanting, clientDeviceUser.Contact.Company);
							}

							row.PlantStandZone1 = observation.PlantStandZone1.ToString("0.00");
							row.PlantStandZone2 = observation.PlantStandZone2.ToString("0.00");
							row.PlantStandZone3 = observation.PlantStandZone3.ToString("0.00");
							row.PlantStandZone4 = observation.PlantStandZone4.ToString("0.00");
							row.PlantStandZone5 = observation.PlantStandZone5.ToString("0.00");
							row.PlantStandAverage = observation.PlantStandAvg.ToString("0.00");
							row.PlantStandCountsZone1 = observation.PlantStandCountsZone1;
							row.PlantStandCountsZone2 = observation.PlantStandCountsZone2;
							row.PlantStandCountsZone3 = observation.PlantStandCountsZone3;
							row.PlantStandCountsZone4 = observation.PlantStandCountsZone4;
							row.PlantStandCountsZone5 = observation.PlantStandCountsZone5;
							row.RowSpacing = observation.RowSpacing;
							row.PlantStandCountLength = observation.PlantStandCountLength;

							DateTime   dt = new DateTime(observation.ObservationDateTicks, DateTimeKind.Utc);
							dt = dt.ToLocalTime();
							row.ObservationDate = dt.ToString("yyyyMMdd");

							rows.Add(row);
						}
					}
				}
			}

			if (rows.Count > 0)
			{
				CRCSV   csv = new CRCSV();
				csv.AddHeadings(GetHeadingRow());
				foreach (PlantStandCSVExporter_Row row in rows)
				{
					csv.AddRow(row.ToListOfStrings());
				}
				csv.Save(filePath);
			}
			return true;
		}
		private List<string>      GetHeadingRow()
		{
			return new List<string>()
			{
				"FarmName"
				,"FieldName"
				,"LandLocation"
				,"CropYear"
				,"Crop"
				,"CropAndVariety"
				,"By"
				,"PlantStandUnit"
				,"PlantStandZone1"
				,"PlantStandZone2"
				,"PlantStandZone3"
				,"PlantStandZone4"
				,"PlantStandZone5"
				,"PlantStandAverage"
				,"PlantStandCountsZone1"
				,"PlantStandCountsZone2"
				,"PlantStandCountsZone3"
				,"PlantStandCountsZone4"
				,"PlantStandCountsZone5"
				,"RowSpacing"
				,"PlantStandCountLength"
				,"ObservationDate"
			};
		}
	}

	public class PlantStandCSVExporter_Row
	{
		public List<string> ToListOfStrings()
		{
			return new List<string>()
			{
				this.FarmName
				,this.FieldName
				,this.LandLocation
				,this.CropYear
				,this.Crop
				,this.CropAndVarietyPlantedString
				,this.FarmContact
				,this.PlantStandUnit
				,this.PlantStandZone1
				,this.PlantStandZone2
				,this.PlantStandZone3
				,this.PlantStandZone4
				,this.PlantStandZone5
				,this.PlantStandAverage
				,this.PlantStandCountsZone1
				,this.PlantStandCountsZone2
				,this.PlantStandCountsZone3
				,this.PlantStandCountsZone4
				,this.PlantStandCountsZone5
				,this.RowSpacing
				,this.PlantStandCountLength
				,this.ObservationDate
			};
		}
		public string FarmName { get; set; } = "";
		public string FieldName { get; set; } = "";
		public string LandLocation { get; set; } = "";
		public string CropYear { get; set; } = "";
		public string Crop { get; set; } = "";
		public string CropAndVarietyPlantedString { get; set; } = "";
		public string FarmContact { get; set; } = "";
		public string PlantStandUnit { get; set; } = "";
		public string PlantStandZone1 { get; set; } = "";
		public string PlantStandZone2 { get; set; } = "";
		public string PlantStandZone3 { get; set; } = "";
		public string PlantStandZone4 { get; set; } = "";
		public string PlantStandZone5 { get; set; } = "";
		public string PlantStandAverage { get; set; } = "";
		public string PlantStandCountsZone1 { get; set; } = "";
		public string PlantStandCountsZone2 { get; set; } = "";
		public string PlantStandCountsZone3 { get; set; } = "";
		public string PlantStandCountsZone4 { get; set; } = "";
		public string PlantStandCountsZone5 { get; set; } = "";
		public string RowSpacing { get; set; } = "";
		public string PlantStandCountLength { get; set; } = "";
		public string ObservationDate { get; set; } = "";
	}
}
