/*
 * Fills a seed rate calculator report for a set of farms and one crop year. The consultant logo is
 * copied to the temporary directory, or replaced by a placeholder. Each farm with a non-empty ID
 * is then reloaded and its seed rate calculations are fetched from the farm repository. Every
 * number is formatted as a string with up to two decimals. Each farm's rows are sorted by crop and
 * variety before the farm is added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
	[CropRecordsPCL.SRDISingleton]
	public class FarmSeedRateCalculatorReportXmlLoader
	{
		ITempDirectoryPaths tempDirectoryPaths;
		IFarmRepository farmRepository;
		ReportsHelper reportsHelper;

		public FarmSeedRateCalculatorReportXmlLoader (ITempDirectoryPaths tempDirectoryPaths, IFarmRepository farmRepository, ReportsHelper reportsHelper)
		{
			this.tempDirectoryPaths = tempDirectoryPaths;
			this.farmRepository = farmRepository;
			this.reportsHelper = reportsHelper;

			return;
		}

        public FarmSeedRateCalculatorReportXML LoadReport (IClientDeviceUser ClientDeviceUser, List<IFarm> FarmSelections, int CropYear)
		{
			
			FarmSeedRateCalculatorReportXML report = new FarmSeedRateCalculatorReportXML ();
			report.TempDirectoryPaths = this.tempDirectoryPaths;

			// consultant header info
			IContact iContact = ClientDeviceUser.IContact();
			var iLogoFileReference = iContact.ILogoFileReference();

			// The logo is copied only when a reference exists and is stored in the database;
			// otherwise the placeholder below is used.
			if (iLogoFileReference != null && iLogoFileReference.ExistsInDatabase)
			{
				report.ReportHeader.ConsultantLogo = iLogoFileReference.CopyToTemporaryFile(report.TempDirectoryPath);
			}

			if (!File.Exists(report.ReportHeader.ConsultantLogo))
			{
                report.ReportHeader.ConsultantLogo = this.reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
			}

			// Backslashes become forward slashes, so the logo path is written with one separator
			// style.
			report.ReportHeader.ConsultantLogo = report.ReportHeader.ConsultantLogo.Replace("\\", "/");

			report.ReportHeader.CropYear = CropYear.ToString ();

			// footer info
			report.ReportFooter.DatePrinted = DateTime.Now.ToLongDateString();
			report.ReportFooter.ConsultantInfoLine1 = iContact.FullName;
			report.ReportFooter.ConsultantInfoLine2 = "cell:" + iContact.Cellular;
			// A null selection list yields a report with a header and footer but no farms.
			if (FarmSelections != null)
			{
				foreach (IFarm farm in FarmSelections)
				{
					// Farms with an empty ID are skipped. Reload refreshes each farm that is kept
					// before its name and seed rates are read.
					if (farm.FarmID != Guid.Empty)
					{
						farm.Reload();

						var farmReport = new FarmSeedRateCalculatorReportFarm();

						// build farm list
						farmReport.FarmName = farm.FarmName;

						// get farm seed rates
						var list = farmRepository.SeedRates(farm, CropYear);
						foreach (IFarmSeedRateCalc fsc in list)
						{
							var sr = new FarmSeedRateCalculatorReport_SeedRate();

							// convert numbers to strings, with up to 2 decimal places
							sr.AltSeedingRate = fsc.AltSeedingRate.ToString("0.##");

							
							var cropvariety = fsc.ICropVariety;

							sr.CropAndVariety = cropvariety.CropAndVarietyString;
							// The plant stand unit is appended after a space, so a stand of 30
							// with unit "plants/ft²" becomes "30 plants/ft²".
							sr.DesiredPlantStand = fsc.DesiredPlantStand.ToString("0.##") + " " + fsc.DesiredPlantStandUnit;
							sr.Germination = fsc.GerminationPct.ToString("0.##");
							sr.Mortality = fsc.MortalityPct.ToString("0.##");
							sr.SeedingRate = fsc.SeedingRate.ToString("0.##");
							sr.SeedLot = fsc.SeedLot;
							sr.TKW = fsc.TKW.ToString("0.##");

							// add seedrate object to farm
							farmReport.SeedRates.Add(sr);
						}
						// Sorting uses FarmSeedRateCalculatorReport_SeedRate.CompareTo, so rows
						// are ordered by their crop and variety text.
						farmReport.SeedRates.Sort();
						// add farm
						report.Farms.Add(farmReport);
					}
				}
			}

			return report;
		}

	}
}
