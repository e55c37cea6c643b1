/*
 * Holds the yield-distribution-by-zone charts for the selected year and for all years on one farm
 * report page. Unlike the sized report paths used elsewhere, Load copies each stored image file as
 * it is through GetOriginalImagePath. It shows the page when either path differs from
 * defaultImagePath.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport
{
	public class YieldDistributionByZonePage : BaseMapPage
	{
		public string YieldDistributionByZoneSelectedYearChartPath { get; set; }
		public string YieldDistributionByZoneAllYearsChartPath { get; set; }

	}

	public class YieldDistributionByZonePage_Loader
	{
		public static void Load(IFarm farm, YieldDistributionByZonePage page, string tempDirectoryPath, string defaultImagePath, int cropYear)
		{
			page.YieldDistributionByZoneSelectedYearChartPath = GetOriginalImagePath(IFarmSummaryImagesManager.YieldDistributionByZoneSelectedYear(farm, cropYear), tempDirectoryPath, defaultImagePath);

			page.YieldDistributionByZoneAllYearsChartPath = GetOriginalImagePath(IFarmSummaryImagesManager.YieldDistributionByZoneAllYears(farm, cropYear), tempDirectoryPath, defaultImagePath);

			page.ShowPage = (page.YieldDistributionByZoneSelectedYearChartPath != defaultImagePath || page.YieldDistributionByZoneAllYearsChartPath != defaultImagePath);
		}

		/// <summary>
		/// Returns defaultImagePath when the image or its file reference is null, when the file is
		/// not in the database, or when the copy yields a null or empty path. Otherwise it returns
		/// the copied file's path.
		/// </summary>
		private static string GetOriginalImagePath(IFarmSummaryImage farmSummaryImage, string tempDirectoryPath, string defaultImagePath)
		{
			if (farmSummaryImage?.SummaryImageFileReference == null || !farmSummaryImage.SummaryImageFileReference.ExistsInDatabase)
			{
				return defaultImagePath;
			}

			// Copy original file directly (no resizing/no scaling)
			var sourceFilePath = farmSummaryImage.SummaryImageFileReference.CopyToTemporaryFile(tempDirectoryPath);

			if (!string.IsNullOrEmpty(sourceFilePath))
			{
				return sourceFilePath;
			}

			return defaultImagePath;
		}
	}
}
