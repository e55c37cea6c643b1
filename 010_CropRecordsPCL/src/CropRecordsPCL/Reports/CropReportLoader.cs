/*
 * Builds the data for a farm crop report: header and footer details from the consultant and farm,
 * five year headings, one row per report field with its crops for five years, and four acreage
 * summary tables. LoadReport walks the report's fields and calls CropsForFiveYears for each field
 * to get one entry per planting per year. Only entries for the report's crop year are fed into a
 * CropReportTotalAcres builder, which LoadReport obtains from the service provider at the start of
 * each call. After the field loop, the four summary methods read grouped tables from that same
 * builder, so they must run after every field has been added.
 */
using System;
using System.IO;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.Reports
{
	/// <summary>
	/// Keeps only injected collaborators in its fields; all per-report state lives in locals of
	/// LoadReport and in the returned object.
	/// </summary>
	[SRDITransient]
	public class CropReportLoader
	{

		private IFieldRepository _fieldRepository;
		private ITempDirectoryPaths _tempDirectoryPaths;
		private IClientDeviceUser _clientDeviceUser;
		private IServiceProvider _serviceProvider;
		private ReportsHelper _reportsHelper;

		public CropReportLoader(IFieldRepository fieldRepository, ITempDirectoryPaths tempDirectoryPaths, IClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider, ReportsHelper reportsHelper)
		{
			this._fieldRepository = fieldRepository;
			this._tempDirectoryPaths = tempDirectoryPaths;
			this._clientDeviceUser = clientDeviceUser;
			this._serviceProvider = serviceProvider;
			this._reportsHelper = reportsHelper;
		}

		/// <summary>
		/// Returns a fully populated CropReportXML. With showNextYear the crop window starts one
		/// year later, but the year headings and the current-year check still use the report's
		/// CropYear.
		/// </summary>
		public CropReportXML LoadReport(ICropReport cropreport, bool showNextYear)
		{
			CropReportXML result = new CropReportXML();

			result.TempDirectoryPaths = _tempDirectoryPaths;

			IFarm farm = cropreport.IFarm;
			// Told the farm's acres unit before any AddAcres call, and each AddAcres call passes
			// the field's own unit.
			var totalAcresBuilder = _serviceProvider.GetRequiredService<CropReportTotalAcres>(); 
			totalAcresBuilder.SetFarmAcresUnit(farm.AcresUnit);


			result.AcresUnitHeading = AcresConverter.AcresUnitHeading(farm.AcresUnit);
			result.AcresUnitHeadingShort = AcresConverter.AcresUnitHeadingShort(farm.AcresUnit);

			// The date is captured once so the header and footer show the same text.
			string dateString = System.DateTime.Now.ToLongDateString();
			IContact consultant = _clientDeviceUser.IContact();
			IFileReference consultantLogo = consultant.ILogoFileReference();

			// The logo is copied into the temp directory only when a logo reference exists and is
			// stored in the database.
			if (consultantLogo != null && consultantLogo.ExistsInDatabase == true)
			{
				result.PageHeader.ConsultantLogo = consultantLogo.CopyToTemporaryFile(result.TempDirectoryPath);
			}

			// File.Exists returns false for a null or empty path, so this falls back to the
			// placeholder JPG both when there was no logo and when the copied file is not on disk.
			if (File.Exists(result.PageHeader.ConsultantLogo) == false)
			{
				result.PageHeader.ConsultantLogo = _reportsHelper.GetPlaceholderJPG(new FilePathApp(result.TempDirectoryPath));
			}

			// Runs after the fallback, so both a copied logo path and a placeholder path use
			// forward slashes.
			result.PageHeader.ConsultantLogo = result.PageHeader.ConsultantLogo.Replace("\\", "/");
			result.PageHeader.ConsultantInfoLine1 = consultant.FullName;
			result.PageHeader.ConsultantInfoLine2 = "cell:" + consultant.Cellular; ;
			result.PageHeader.Date = dateString;
			result.PageHeader.FarmName = farm.FarmName;
			result.PageHeader.CropReportTitle = cropreport.CropReportTitle;

			result.PageFooter.ReportDate = dateString;
			result.PageFooter.ConsultantInfoLine1 = consultant.FullName;
			result.PageFooter.ConsultantInfoLine2 = "cell:" + consultant.Cellular; ;

			// Headings run oldest to newest, e.g. CropYear 2020 gives Y1 "2016" through Y5 "2020".
			int CropYearHeadings = cropreport.CropYear;
			result.CropY1Heading = (CropYearHeadings - 4).ToString();
			result.CropY2Heading = (CropYearHeadings - 3).ToString();
			result.CropY3Heading = (CropYearHeadings - 2).ToString();
			result.CropY4Heading = (CropYearHeadings - 1).ToString();
			result.CropY5Heading = CropYearHeadings.ToString();

			foreach (ICropReportField cropreportField in cropreport.ICropReportFields())
			{
				IField field = cropreportField.IField;

				String fieldName = field.FieldName;
				String fieldID = cropreportField.FieldID.ToString();
				String landLocation = field.LandLocation;

				String nominalAcres = field.AcresNominal.ToString();
				String gpsAcres = field.AcresGPS.ToString();
				String notes = cropreportField.Notes;
				String recropping = cropreportField.RecroppingRestrictions;
				String annuals = cropreportField.Annuals;
				String perennials = cropreportField.WinterAnnualsPerennials;

				CropReportFieldObj fieldRow = new CropReportFieldObj();

				// The GPS acres are turned into a string and parsed back only to reformat them
				// with one decimal, e.g. 12.34 gives "12.3"; if parsing fails the original string
				// is kept. Nominal acres are not reformatted.
				double gps = 0.0;
				if (double.TryParse(gpsAcres, out gps))
				{
					gpsAcres = gps.ToString("0.0");
				}

				fieldRow.AcresGPS = gpsAcres;

				// With CropYear 2020 the rows cover 2020 down to 2016, or 2021 down to 2017 when
				// showNextYear is set.
				int firstCropYear =  showNextYear ? CropYearHeadings+1 : CropYearHeadings;
				foreach (CropYearDescription cropThisYear in CropsForFiveYears(firstCropYear, field, showNextYear))
				{
					// Zero acres are shown as an empty cell rather than "0". CropsForFiveYears
					// fills acres only for the two newest years of the window, so older years
					// always show blank here.
					string acres = "";
					if (cropThisYear.CropPlantingAcres != 0)
					{
						acres = cropThisYear.CropPlantingAcres.ToString();
					}

					bool isCurrentYear = cropThisYear.CropYear == CropYearHeadings;

					// Empty when the field uses the farm's unit; otherwise the field's unit
					// abbreviation is attached to the row.
					string acresConverstion = farm.AcresUnit == field.AcresUnit ? "" : AcresConverter.AcresUnitAbbreviation(field.AcresUnit);

					fieldRow.CropRows.Add(new CropYearRow(cropThisYear.CropYear.ToString(), cropThisYear.Desc, acres, cropThisYear.EstimatedAcresGPS.ToString("0.#"), isCurrentYear, acresConverstion));
					// CropsForFiveYears counts acres for both of its two newest years, so the
					// report's crop year has acres filled whether the window starts at CropYear or
					// CropYear + 1. A field with several plantings in that year adds each one
					// separately.
					if (isCurrentYear) //builds the left table of the report from current year only
					{
						totalAcresBuilder.AddAcres(cropThisYear.FirstCropID, cropThisYear.FirstCropVarietyID, cropThisYear.CropPlantingAcres ,cropThisYear.EstimatedAcresGPS, field.AcresUnit);
					}
				}

				fieldRow.FieldName = fieldName;
				fieldRow.LandLocation = landLocation;
				fieldRow.Acres = nominalAcres;
				fieldRow.Notes = notes;
				fieldRow.ReCroppingRestrictions = recropping;
				fieldRow.Annuals = annuals;
				fieldRow.WinterAnnualsPerennials = perennials;

				result.Fields.Add(fieldRow);
			}

			// These must follow the field loop because they read the totals the builder has
			// collected.
			GetAcres1Summary2(result, totalAcresBuilder);
			GetAcres2Summary2(result, totalAcresBuilder);
			GetCanolaSummary2(result, totalAcresBuilder);
			GetLentilsSummary(result, totalAcresBuilder);

			return result;
		}

		/// <summary>
		/// Copies the crop-group rows, passing descriptions through CleanXML and rounding acres to
		/// whole numbers with "F0", then sorts them with the list's default comparer for
		/// CropReportCropAcres1. The nominal total goes through Convert.ToInt32 before it is
		/// formatted.
		/// </summary>
		private void GetAcres1Summary2(CropReportXML cropReportXml, CropReportTotalAcres totalAcresBuilder)
		{

			CropReportAcresSummaryTable acresTableAcres1CropGroup = totalAcresBuilder.GetCropGroupSummary();

			foreach (CropReportAcres cra in acresTableAcres1CropGroup.Rows)
			{
				CropReportCropAcres1 acres = new CropReportCropAcres1();

				acres.CropName1 = _reportsHelper.CleanXML(cra.Description);
				acres.CropAcres1 = cra.AcresNominal.ToString("F0");
				acres.CropAcresGPS1 = cra.AcresGPS.ToString("F0");
				cropReportXml.CropAcres1.Add(acres);
			}
			cropReportXml.CropAcres1.Sort();
			CropReportAcres crafooter = acresTableAcres1CropGroup.Totals();
			cropReportXml.TotalAcres1 = Convert.ToInt32(crafooter.AcresNominal).ToString("F0");
			cropReportXml.TotalAcresGPS1 = crafooter.AcresGPS.ToString("F0");
		}


		/// <summary>
		/// Emits a fixed set of plant groups in a fixed order, each matched by the first row with
		/// that exact description. A group is added only when its nominal or GPS acres are above
		/// zero. Nominal acres use plain ToString() here while GPS acres use "F0".
		/// </summary>
		private void GetAcres2Summary2(CropReportXML cropReportXml, CropReportTotalAcres totalAcresBuilder)
		{
			CropReportAcresSummaryTable acresTableAcres2Plantgroup = totalAcresBuilder.GetPlantGroupSummary();

			CropReportCropAcres2 cereals = new CropReportCropAcres2();
			cereals.CropName2 = "Cereals";
			var cerealrow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Cereal");
			if (cerealrow != null)
			{
				cereals.CropAcres2 = cerealrow.AcresNominal.ToString();
				cereals.CropAcresGPS2 = cerealrow.AcresGPS.ToString("F0");
			}
			else
			{
				// A fresh CropReportAcres takes the place of a missing group so the checks and
				// sums below can read it without a null test; the same pattern repeats for every
				// group.
				cerealrow = new CropReportAcres();
			}
			if (cerealrow.AcresNominal > 0 || cerealrow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(cereals); }

			CropReportCropAcres2 broadleaves = new CropReportCropAcres2();
			broadleaves.CropName2 = "Broadleafs";
			// Only the broadleaf match is case-insensitive; every other group compares
			// descriptions exactly.
			var broadleafrow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description.ToLower() == "broadleaf");
			if (broadleafrow != null)
			{
				broadleaves.CropAcres2 = broadleafrow.AcresNominal.ToString();
				broadleaves.CropAcresGPS2 = broadleafrow.AcresGPS.ToString("F0");
			}
			else
			{
				broadleafrow = new CropReportAcres();
			}
			if (broadleafrow.AcresNominal > 0 || broadleafrow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(broadleaves); }

			CropReportCropAcres2 canola = new CropReportCropAcres2();
			// SMF and CF are merged into one row. The nominal sum is rounded by Convert.ToInt32,
			// e.g. 120.4 + 80.3 = 200.7 becomes 201.
			canola.CropName2 = "SMF, CF";
			var smf = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "SMF");
			var cf = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "CF");
			if (smf == null)
			{
				smf = new CropReportAcres();
			}
			if (cf == null)
			{
				cf = new CropReportAcres();
			}
			int acresNominal = Convert.ToInt32(smf.AcresNominal + cf.AcresNominal);
			double acresgps = smf.AcresGPS + cf.AcresGPS;
			canola.CropAcres2 = acresNominal.ToString();
			canola.CropAcresGPS2 = acresgps.ToString("F0");
			if (acresNominal > 0 || acresgps > 0) { cropReportXml.CropAcres2.Add(canola); }

			CropReportCropAcres2 grainlegume = new CropReportCropAcres2();
			grainlegume.CropName2 = "Grain Legume";
			var grainLegumeRow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Grain Legume");
			if (grainLegumeRow != null)
			{
				grainlegume.CropAcres2 = grainLegumeRow.AcresNominal.ToString();
				grainlegume.CropAcresGPS2 = grainLegumeRow.AcresGPS.ToString("F0");
			}
			else
			{
				grainLegumeRow = new CropReportAcres();
			}
			if (grainLegumeRow.AcresNominal > 0 || grainLegumeRow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(grainlegume); }

			CropReportCropAcres2 fallow = new CropReportCropAcres2();
			fallow.CropName2 = "Fallow";
			var fallowRow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Fallow");
			if (fallowRow != null)
			{
				fallow.CropAcres2 = fallowRow.AcresNominal.ToString();
				fallow.CropAcresGPS2 = fallowRow.AcresGPS.ToString("F0");
			}
			else
			{
				fallowRow = new CropReportAcres();
			}
			if (fallowRow.AcresNominal > 0 || fallowRow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(fallow); }

			CropReportCropAcres2 forageLegume = new CropReportCropAcres2();
			forageLegume.CropName2 = "Forage Legume";
			var forageLegumerow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Forage Legume");
			if (forageLegumerow != null)
			{
				forageLegume.CropAcres2 = forageLegumerow.AcresNominal.ToString();
				forageLegume.CropAcresGPS2 = forageLegumerow.AcresGPS.ToString("F0");
			}
			else
			{
				forageLegumerow = new CropReportAcres();
			}
			if (forageLegumerow.AcresNominal > 0 || forageLegumerow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(forageLegume); }

			CropReportCropAcres2 grass = new CropReportCropAcres2();
			grass.CropName2 = "Grass";
			var grassrow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Grass");
			if (grassrow != null)
			{
				grass.CropAcres2 = grassrow.AcresNominal.ToString();
				grass.CropAcresGPS2 = grassrow.AcresGPS.ToString("F0");
			}
			else
			{
				grassrow = new CropReportAcres();
			}
			if (grassrow.AcresNominal > 0 || grassrow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(grass); }

			CropReportCropAcres2 fruit = new CropReportCropAcres2();
			fruit.CropName2 = "Fruit";
			var fruitrow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Fruit");
			if (fruitrow != null)
			{
				fruit.CropAcres2 = fruitrow.AcresNominal.ToString();
				fruit.CropAcresGPS2 = fruitrow.AcresGPS.ToString("F0");
			}
			else
			{
				fruitrow = new CropReportAcres();
			}
			if (fruitrow.AcresNominal > 0 || fruitrow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(fruit); }

			CropReportCropAcres2 nut = new CropReportCropAcres2();
			nut.CropName2 = "Nut";
			var nutrow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Nut");
			if (nutrow != null)
			{
				nut.CropAcres2 = nutrow.AcresNominal.ToString();
				nut.CropAcresGPS2 = nutrow.AcresGPS.ToString("F0");
			}
			else
			{
				nutrow = new CropReportAcres();
			}
			if (nutrow.AcresNominal > 0 || nutrow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(nut); }

			CropReportCropAcres2 vegetable = new CropReportCropAcres2();
			vegetable.CropName2 = "Vegetable";
			var vegetablerow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Vegetable");
			if (vegetablerow != null)
			{
				vegetable.CropAcres2 = vegetablerow.AcresNominal.ToString();
				vegetable.CropAcresGPS2 = vegetablerow.AcresGPS.ToString("F0");
			}
			else
			{
				vegetablerow = new CropReportAcres();
			}
			if (vegetablerow.AcresNominal > 0 || vegetablerow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(vegetable); }

			CropReportCropAcres2 viticulture = new CropReportCropAcres2();
			viticulture.CropName2 = "Viticulture";
			var viticulturerow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Viticulture");
			if (viticulturerow != null)
			{
				viticulture.CropAcres2 = viticulturerow.AcresNominal.ToString();
				viticulture.CropAcresGPS2 = viticulturerow.AcresGPS.ToString("F0");
			}
			else
			{
				viticulturerow = new CropReportAcres();
			}
			if (viticulturerow.AcresNominal > 0 || viticulturerow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(viticulture); }

			CropReportCropAcres2 other = new CropReportCropAcres2();
			other.CropName2 = "Other";
			var otherrow = acresTableAcres2Plantgroup.Rows.FirstOrDefault(t => t.Description == "Other");
			if (otherrow != null)
			{
				other.CropAcres2 = otherrow.AcresNominal.ToString();
				other.CropAcresGPS2 = otherrow.AcresGPS.ToString("F0");
			}
			else
			{
				otherrow = new CropReportAcres();
			}
			if (otherrow.AcresNominal > 0 || otherrow.AcresGPS > 0) { cropReportXml.CropAcres2.Add(other); }

			// The totals sum all thirteen looked-up rows, including groups that were not
			// displayed. Plant-group rows whose description matches none of these names are not
			// counted.
			cropReportXml.TotalAcres2 = (
				cerealrow.AcresNominal + broadleafrow.AcresNominal + smf.AcresNominal + cf.AcresNominal + grainLegumeRow.AcresNominal + fallowRow.AcresNominal
				+ forageLegumerow.AcresNominal + grassrow.AcresNominal + fruitrow.AcresNominal + nutrow.AcresNominal + vegetablerow.AcresNominal + viticulturerow.AcresNominal + otherrow.AcresNominal
				).ToString("F0");

			cropReportXml.TotalAcresGPS2 = (
				cerealrow.AcresGPS + broadleafrow.AcresGPS + smf.AcresGPS + cf.AcresGPS + grainLegumeRow.AcresGPS + fallowRow.AcresGPS
				+ forageLegumerow.AcresGPS + grassrow.AcresGPS + fruitrow.AcresGPS + nutrow.AcresGPS + vegetablerow.AcresGPS + viticulturerow.AcresGPS + otherrow.AcresGPS
				).ToString("F0");
		}

		/// <summary>
		/// Same steps as the crop-group summary, applied to the canola table: cleaned descriptions,
		/// "F0" acres, default sort, and an Int32-rounded nominal total.
		/// </summary>
		private void GetCanolaSummary2(CropReportXML cropReportXml, CropReportTotalAcres totalAcresBuilder)
		{
			CropReportAcresSummaryTable acresTableAcres3Canola = totalAcresBuilder.GetCanolaSummary();

			foreach (CropReportAcres cra in acresTableAcres3Canola.Rows)
			{
				CropReportCropAcres3 acres = new CropReportCropAcres3();

				acres.CropName3 = _reportsHelper.CleanXML(cra.Description);
				acres.CropAcres3 = cra.AcresNominal.ToString("F0");
				acres.CropAcresGPS3 = cra.AcresGPS.ToString("F0");
				cropReportXml.CropAcres3.Add(acres);
			}
			cropReportXml.CropAcres3.Sort();

			CropReportAcres crafooter = acresTableAcres3Canola.Totals();
			cropReportXml.TotalAcres3 = Convert.ToInt32(crafooter.AcresNominal).ToString("F0");
			cropReportXml.TotalAcresGPS3 = crafooter.AcresGPS.ToString("F0");

		}

		/// <summary>
		/// Same steps as the other grouped summaries, but the lentil type description is copied
		/// without CleanXML.
		/// </summary>
		private void GetLentilsSummary(CropReportXML cropReportXml, CropReportTotalAcres totalAcresBuilder)
		{
			CropReportAcresSummaryTable acresLentilsSummary = totalAcresBuilder.GetLentilsSummary();

			foreach (CropReportAcres cra in acresLentilsSummary.Rows)
			{
				LentilSummary less = new LentilSummary();

				less.LentilType = cra.Description;
				less.LentilAcres = cra.AcresNominal.ToString("F0");
				less.LentilAcresGPS = cra.AcresGPS.ToString("F0");
				cropReportXml.LentilsSummaries.Add(less);
			}

			cropReportXml.LentilsSummaries.Sort();

			CropReportAcres crafooter = acresLentilsSummary.Totals();
			cropReportXml.TotalLentils = Convert.ToInt32(crafooter.AcresNominal).ToString("F0");
			cropReportXml.TotalLentilsGPS = crafooter.AcresGPS.ToString("F0");
		}

		/// <summary>
		/// Walks five years newest first, e.g. lastYear 2021 gives 2021, 2020, 2019, 2018, 2017.
		/// Each planting becomes one entry, and a year with no plantings gets a single entry
		/// carrying only the year. Acres, GPS estimate and first crop IDs are filled only for the
		/// two newest years.
		/// </summary>
		public List<CropYearDescription> CropsForFiveYears(int lastYear, IField field, bool showAcresOnSecondLastYear)
		{
			List<CropYearDescription> result = new List<CropYearDescription>();

			//Gets the liste
			for (int cropyear = lastYear; cropyear > lastYear - 5; cropyear--)
			{
				bool isLastYear = cropyear == lastYear;
				bool isLastYearMinusOne = cropyear == lastYear - 1;
				// The non-short-circuit | gives the same result as || here because both operands
				// are plain bools.
				bool countAcres = isLastYear | isLastYearMinusOne;

				List<ICropPlanting> croplist = _fieldRepository.CropPlantingsForYear(field, cropyear);
				foreach (var cp in croplist)
				{
					CropYearDescription cropYear = new CropYearDescription();
					// The year is taken from the planting itself, while the empty-year entry below
					// uses the loop year.
					cropYear.CropYear = cp.CropYear;
					cropYear.Desc = cp.CropsAndVarietiesPlantedString(); //builds the desciption    

					var vars = cp.IVarieties();
					// Only the first variety identifies the crop for the summaries. A planting
					// without varieties keeps the default IDs even when its acres are counted.
					if (vars.Count > 0)
					{
						ICropVariety firstvar = vars[0].ICropVariety;
						if (countAcres == true)
						{
							cropYear.FirstCropID = firstvar.CropID;
							cropYear.FirstCropVarietyID = firstvar.CropVarietyID;
						}
					}

					if (countAcres == true)
					{ //communicate to summary
						// The entry is new, so += here simply stores this planting's acres.
						cropYear.CropPlantingAcres += cp.Acres;
						cropYear.EstimatedAcresGPS = cp.IEstimatedAcresGPS();
					}


					result.Add(cropYear);
				}


				//If not crops are present, we make a 'dummy' row with empty fields and just the year
				if (croplist.Count == 0)
				{
					var cropYear = new CropYearDescription();
					cropYear.CropYear = cropyear;
					result.Add(cropYear);
				}
			}
			return result;
		}
	}
}
