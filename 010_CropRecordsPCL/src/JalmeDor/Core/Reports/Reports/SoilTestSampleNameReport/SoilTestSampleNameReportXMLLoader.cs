/*
 * Builds a soil test sample name report with a consultant header, a footer and one section per
 * selected farm, with sample names for up to five soil test field areas. For each farm,
 * LoadSoilTestSampleNameReport resolves area names to IDs and writes the names as column headers
 * through SetFarmFieldAreas. It then picks field IDs from the selection or from planting history
 * and builds each row through GetField. Headers and sample names stay aligned because both come
 * from the same filtered names in the same order.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalmeDor.Core.Reports.Reports.SoilTestSampleNameReport
{
	[SRDISingleton]
	public class SoilTestSampleNameReportXMLLoader
	{
		IFarmRepository _farmRepository;
		IFieldRepository _fieldRepository;
		ITempDirectoryPaths _tempDirectoryPaths;
		ISoilTestFieldAreaRepository _soilTestFieldAreaRepository;
		ReportsHelper _reportsHelper;

		public SoilTestSampleNameReportXMLLoader(IFarmRepository farmRepository, IFieldRepository fieldRepository, ITempDirectoryPaths tempDirectoryPaths, ISoilTestFieldAreaRepository soilTestFieldAreaRepository, ReportsHelper reportsHelper)
		{
			_farmRepository = farmRepository;
			_fieldRepository = fieldRepository;
			_tempDirectoryPaths = tempDirectoryPaths;
			_soilTestFieldAreaRepository = soilTestFieldAreaRepository;
			_reportsHelper = reportsHelper;
		}

		/// <summary>
		/// A null FarmSelections gives a report with only a header and footer, and selections whose
		/// FarmID is Guid.Empty are skipped.
		/// </summary>
		public SoilTestSampleNameReportXML LoadSoilTestSampleNameReport(List<SoilTestSampleNameReportFarmSelection> FarmSelections, IClientDeviceUser clientDeviceUser)
		{
			var report = new SoilTestSampleNameReportXML();

			report.TempDirectoryPaths = _tempDirectoryPaths;

			var consultant = clientDeviceUser.IContact();

			var logo = consultant.ILogoFileReference();

			if (logo != null && logo.ExistsInDatabase)
			{
				report.ReportHeader.ConsultantLogo = logo.CopyToTemporaryFile(report.TempDirectoryPath);
			}

			// File.Exists returns false for a null or empty path. A missing logo, a logo not
			// stored in the database, or a failed copy therefore all fall back to the placeholder
			// JPG.
			if (!File.Exists(report.ReportHeader.ConsultantLogo))
			{
				report.ReportHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
			}

			// Backslashes become forward slashes, so C:\Temp\logo.jpg becomes C:/Temp/logo.jpg.
			report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace(@"\", @"/");

			// ToLongDateString formats the date using the current culture.
			report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
			report.ReportFooter.ConsultantInfoLine1 = consultant.FullName;
			report.ReportFooter.ConsultantInfoLine2 = @"cell:" + consultant.Cellular;

			if (FarmSelections != null)
			{
				foreach (var sel in FarmSelections)
				{
					var farmID = sel.FarmID;

					if (farmID != Guid.Empty)
					{
						var farm = _farmRepository.GetByID(farmID);

						var farmReport = new SoilTestIDReportFarm();
						farmReport.FarmName = farm.FarmName;

						// Area names that do not resolve to an ID are dropped from both the IDs and the
						// column headers, so each ID keeps its name's column in SetFarmFieldAreas.
						var ids = GetSoilTestFieldAreaIDs(sel.SoilTestFieldAreas);
						var areaNames = sel.SoilTestFieldAreas.FindAll(n => _soilTestFieldAreaRepository.GetSoilTestFieldAreaIDByName(n) != Guid.Empty);


						SetFarmFieldAreas(farmReport, areaNames);



						List<Guid> fieldIDs;

						// Field lists built from planting history have duplicate IDs removed. An
						// explicit sel.FieldIDs list is used as given, so a repeated ID gives a
						// repeated row.
						if (sel.AllFields)
						{
							if (sel.AllFieldsThisYearOnly)
							{
								fieldIDs = GetFieldsForFarmForThisYear(farm);
							}
							else
							{
								fieldIDs = GetFieldsForFarmAllYears(farm);
							}
						}
						else
						{
                            fieldIDs = sel.FieldIDs;
                        }

						foreach (var id in fieldIDs)
						{
							// Each field is loaded by ID and receives sample names only for the
							// first five resolved area IDs.
							var field = GetField(id, ids);
                                farmReport.Fields.Add(field);
						}
						report.Farms.Add(farmReport);
					}
				}
			}

			return report;
		}

		/// <summary>
		/// Keeps the input order and any duplicates, dropping only names that the repository maps
		/// to Guid.Empty.
		/// </summary>
		private List<Guid> GetSoilTestFieldAreaIDs(List<string> SoilTestFieldAreas)
		{
			var ids = new List<Guid>();

			foreach (var item in SoilTestFieldAreas)
			{
				var id = _soilTestFieldAreaRepository.GetSoilTestFieldAreaIDByName(item);

				if (id != Guid.Empty)
				{
					ids.Add(id);
				}
			}

			return ids;
		}

		/// <summary>
		/// Fills SampleName1 to SampleName5 by position from the area IDs. With three IDs only
		/// SampleName1 to SampleName3 are set, a sixth or later ID is ignored, and a null or empty
		/// list leaves every sample name unset.
		/// </summary>
		private SoilTestIDReportField GetField(Guid FieldID, List<Guid> SoilTestFieldAreaIDs)
		{
			var rel = new SoilTestIDReportField();

			var field = _fieldRepository.GetByID(FieldID);

			rel.FieldName = field.FieldName;
			
			if (SoilTestFieldAreaIDs != null)
			{
				if (SoilTestFieldAreaIDs.Count > 0)
				{
					rel.SampleName1 = _fieldRepository.SoilTestSampleName(field, SoilTestFieldAreaIDs[0]).SoilTestSampleName;
				}

				if (SoilTestFieldAreaIDs.Count > 1)
				{
					rel.SampleName2 = _fieldRepository.SoilTestSampleName(field, SoilTestFieldAreaIDs[1]).SoilTestSampleName;
				}

				if (SoilTestFieldAreaIDs.Count > 2)
				{
					rel.SampleName3 = _fieldRepository.SoilTestSampleName(field, SoilTestFieldAreaIDs[2]).SoilTestSampleName;
				}

				if (SoilTestFieldAreaIDs.Count > 3)
				{
					rel.SampleName4 = _fieldRepository.SoilTestSampleName(field, SoilTestFieldAreaIDs[3]).SoilTestSampleName;
				}

				if (SoilTestFieldAreaIDs.Count > 4)
				{
					rel.SampleName5 = _fieldRepository.SoilTestSampleName(field, SoilTestFieldAreaIDs[4]).SoilTestSampleName;
				}	
			}

			return rel;
		}

		// Limited to 5 for the report
		private void SetFarmFieldAreas(SoilTestIDReportFarm farm, List<string> SoilTestFieldAreas)
		{
			// Clearing all five headers first leaves unused columns blank. Each position renames
			// only its own label, using an exact, case-sensitive comparison. For example, ["zone
			// 1,2", "zone 3,4", "East"] gives "1", "2", "East", "", "", but "zone 3,4" in the
			// first position stays unchanged.
			farm.FieldArea1 = "";
			farm.FieldArea2 = "";
			farm.FieldArea3 = "";
			farm.FieldArea4 = "";
			farm.FieldArea5 = "";

			if (SoilTestFieldAreas != null)
			{
				if (SoilTestFieldAreas.Count > 0)
				{
					farm.FieldArea1 = SoilTestFieldAreas[0];
					if (string.Compare(farm.FieldArea1, "zone 1,2") == 0)
					{
						farm.FieldArea1 = "1";
					}
				}

				if (SoilTestFieldAreas.Count > 1)
				{
					farm.FieldArea2 = SoilTestFieldAreas[1];
					if (string.Compare(farm.FieldArea2, "zone 3,4") == 0)
					{
						farm.FieldArea2 = "2";
					}
				}

				if (SoilTestFieldAreas.Count > 2)
				{
					farm.FieldArea3 = SoilTestFieldAreas[2];
					if (string.Compare(farm.FieldArea3, "zone 5,6") == 0)
					{
						farm.FieldArea3 = "3";
					}
				}

				if (SoilTestFieldAreas.Count > 3)
				{
					farm.FieldArea4 = SoilTestFieldAreas[3];
					if (string.Compare(farm.FieldArea4, "zone 7,8") == 0)
					{
						farm.FieldArea4 = "4";
					}
				}

				if (SoilTestFieldAreas.Count > 4)
				{
					farm.FieldArea5 = SoilTestFieldAreas[4];
					if (string.Compare(farm.FieldArea5, "zone 9,10") == 0)
					{
						farm.FieldArea5 = "5";
					}
				}
			}
		}

		/// <summary>
		/// Collects every field the farm planted in any year, including fields planted by other
		/// farms. It keeps the first occurrence of each FieldID in the order the repository
		/// returned them.
		/// </summary>
		private List<Guid> GetFieldsForFarmAllYears(IFarm farm)
		{
		
			var fieldIDs = new List<Guid>();

			var fields = _farmRepository.FieldsPlanted(farm, includeFieldsPlantedByOtherFarms: true);

			foreach (var field in fields)
			{
				if (!fieldIDs.Contains(field.FieldID))
				{
					fieldIDs.Add(field.FieldID);
				}
			}

			return fieldIDs;
		}
		 
		/// <summary>
		/// Uses the same first-occurrence deduplication as GetFieldsForFarmAllYears, applied to one
		/// crop year's plantings.
		/// </summary>
		private List<Guid> GetFieldsForFarmForThisYear(IFarm farm)
		{
			var fieldIDs = new List<Guid>();

			// Restricted to the farm's most recent crop year.
			var fields = _farmRepository.FieldsPlanted(farm, farm.IMostRecentCropYear(), includeFieldsPlantedByOtherFarms: true);

			foreach (var field in fields)
			{
				if (!fieldIDs.Contains(field.FieldID))
				{
					fieldIDs.Add(field.FieldID);
				}
			}


			return fieldIDs;
		}


	}
}
