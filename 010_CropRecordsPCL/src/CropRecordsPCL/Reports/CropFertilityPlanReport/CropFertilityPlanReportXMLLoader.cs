/*
 * Builds a CropFertilityPlanReportXML from a fertility plan. LoadReport fills the header, footer,
 * title and area units, then gets a FertilityPlanReportTotallers from the service provider and
 * binds it to the report's total lists. Every plan blend goes to the blend totaller first. Each
 * crop planting that passes the field filter then becomes a report field with one entry per plan
 * blend, and that entry's rate adds NPKS, nutrient and cost totals to the field and quantities to
 * the blend or product totaller. FinishAllTotallers runs once after all plantings are added, and
 * the farm average cost is derived last from the summed cost and area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Helper;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
	[SRDISingleton]
	public class CropFertilityPlanReportXMLLoader
	{
		private IFieldRepository _fieldRepository;
		private ITempDirectoryPaths _tempDirectoryPaths;
		private readonly IServiceProvider _serviceProvider;
		private readonly ContactLogoLoader _contactLogoLoader;
		/// <summary>
		/// Set at the start of each LoadReport call to the caller's cache or a new one, and read
		/// during that call by AddBlendsToBlendsSummaryList.
		/// </summary>
		private PricePerQuantityCache _pricePerQuantityCache;

		public CropFertilityPlanReportXMLLoader(IFieldRepository fieldRepository, ITempDirectoryPaths tempDirectoryPaths, IServiceProvider serviceProvider, ContactLogoLoader contactLogoLoader)
		{
			this._fieldRepository = fieldRepository;
			this._tempDirectoryPaths = tempDirectoryPaths;
			this._serviceProvider = serviceProvider;
			this._contactLogoLoader = contactLogoLoader;
		}


		/// <summary>
		/// A fieldIDFilter of Guid.Empty includes every crop planting; any other value keeps only
		/// plantings on that field, which narrows fields, area, cost and product totals. The blend
		/// summary built by AddBlendsToBlendsSummaryList still receives every plan blend. A null
		/// cache is replaced by a new, empty one.
		/// </summary>
		public CropFertilityPlanReportXML LoadReport(IFertilityPlan fertilityPlan, IContact contact, Guid fieldIDFilter, PricePerQuantityCache? pricePerQuantityCache = null)
		{
			var report = new CropFertilityPlanReportXML();
			report.TempDirectoryPaths = _tempDirectoryPaths;
			report.fertilityPlan = fertilityPlan;
			var farm = fertilityPlan.IFarm;
			_pricePerQuantityCache = pricePerQuantityCache ?? new PricePerQuantityCache();
			LoadReportHeaderAndFooter(report, contact, report.TempDirectoryPath, farm);
			// Runs before any plan blend or crop-planting blend is read below, so all later
			// lookups see the plan after this call.
			fertilityPlan.IFixFertilityPlanCropPlantingBlends();
			CreateFertilityPlanTitle(report, fertilityPlan);
			SetupAcresUnits(report, farm);
			// GetRequiredService throws if the type cannot be resolved. SetReport must come before
			// any totaller is used, because it creates the totallers over this report's own lists.
			var totallers = _serviceProvider.GetRequiredService<FertilityPlanReportTotallers>();
			totallers.SetReport(report);
			AddBlendsToBlendsSummaryList(totallers.BlendTotaller, fertilityPlan, farm);
			AddFertilityPlanCropPlantingsToFieldsList(report, totallers, fertilityPlan, fieldIDFilter, farm);
			// Must follow the planting loop, because it finishes totals from everything the fields
			// added.
			totallers.FinishAllTotallers(); 
			// Last step, since it needs both TotalFarmProjectedCost and TotalAcres fully summed
			// over all included fields.
			CalculateTotalFarmProjectedAvgCost(report);
			return report;
		}

		private void LoadReportHeaderAndFooter(CropFertilityPlanReportXML report, IContact contact, string tempDirectoryPath, IFarm farm)
		{
			var reportDatetime = DateTime.Now; // assure that the header and footer have the same date and time
			report.ReportHeader = LoadHeader(contact, farm, tempDirectoryPath, reportDatetime);
			report.ReportFooter = LoadFooter(contact, reportDatetime);
		}

		private void CreateFertilityPlanTitle(CropFertilityPlanReportXML report, IFertilityPlan fertilityPlan)
		{
			// For example, a title of "Spring" gives "Fertility Report - Spring", and an empty
			// title gives just "Fertility Report".
			report.FertilityPlanTitle = fertilityPlan.FertilityPlanTitle.Length > 0 ? "Fertility Report - " + fertilityPlan.FertilityPlanTitle : "Fertility Report";
		}

		private void SetupAcresUnits(CropFertilityPlanReportXML report, IFarm farm)
		{
			report.AcresUnit = AcresConverter.AcresUnitHeading(farm.AcresUnit);
			report.AcresUnitShort = AcresConverter.AcresUnitAbbreviation(farm.AcresUnit);
			report.TotalNPKSUnit = GetTotalNPKSUnits(farm.AcresUnit);
		}

		private string GetTotalNPKSUnits(string acresUnit)
		{
			// Only the exact string "hectares" gives metric units; any other value, including
			// another spelling or casing, falls back to lb/ac.
			return acresUnit == "hectares" ? "kg/ha" : "lb/ac";
		}

		private void AddBlendsToBlendsSummaryList(BlendTotaller blendTotaller, IFertilityPlan fertilityPlan, IFarm farm)
		{
			foreach(var fpBlend in fertilityPlan.IFertilityPlanBlends())
			{
				blendTotaller.AddFertilityPlanBlendToTotals(fertilityPlan, fpBlend, farm, _pricePerQuantityCache);
			}
		}
		
		private void AddFertilityPlanCropPlantingsToFieldsList(CropFertilityPlanReportXML report, FertilityPlanReportTotallers totallers, IFertilityPlan fertilityPlan, Guid fieldIDFilter, IFarm farm)
		{
			foreach (var fertilityPlanCropPlanting in fertilityPlan.IFertilityPlanCropPlantings())
			{
				// Guid.Empty means no filter; otherwise the planting's field must match exactly.
				if(fieldIDFilter == Guid.Empty || fertilityPlanCropPlanting.ICropPlanting.FieldID == fieldIDFilter)
				{ AddFertilityPlanCropPlanting(report, totallers, fertilityPlan, farm, fertilityPlanCropPlanting); }
			}

			// Called once, after every included planting has added its area.
			totallers.AcresTotaller.RemoveZeroValueAcreTotals();
		}

		private void AddFertilityPlanCropPlanting(CropFertilityPlanReportXML report, FertilityPlanReportTotallers totallers, IFertilityPlan fp1, IFarm farm, IFertilityPlanCropPlanting fertilityplancropplanting)
		{
			var cropFertilityPlandReportField = new CropFertilityPlanReportField(farm.AreaUnitOfMeasure());
			report.Fields.Add(cropFertilityPlandReportField);

			var cropplanting1 = fertilityplancropplanting.ICropPlanting;
			var field = cropplanting1.IField;
			cropFertilityPlandReportField.FieldName = field.FieldName;
			cropFertilityPlandReportField.LandLocation = field.LandLocation;
			cropFertilityPlandReportField.Acres = cropplanting1.Acres;
			// Left blank when the field uses the farm's unit, so a unit is shown only for fields
			// measured differently.
			cropFertilityPlandReportField.AcresUnit = farm.AcresUnit != field.AcresUnit ? field.AcresUnit : "";
			cropFertilityPlandReportField.FieldAreaUOM = field.AreaUnitOfMeasure();
			// The planting area is converted to the farm's unit before it is summed, so mixed
			// units add correctly; for example, 40 hectares on an acres farm adds about 98.8 to
			// TotalAcres. The same converted value feeds the acre and crop totals below.
			var fieldAreaInFarmArea = new Area(cropplanting1.Acres, AreaUOM.LoadFromString(field.AcresUnit)).ConvertTo(AreaUOM.LoadFromString(farm.AcresUnit));
			report.TotalAcres += fieldAreaInFarmArea.Value;
			var currentCrops = cropplanting1.CropsPlantedString().Replace("Summerfallow", "Summer fallow");
			cropFertilityPlandReportField.Crop = !string.IsNullOrEmpty(cropplanting1.PlantingDescription) ? $"{currentCrops} - {cropplanting1.PlantingDescription}" : currentCrops;
			// The previous crop year's description for this field, with the same display rewrite
			// as the current crop.
			cropFertilityPlandReportField.LastCrop = _fieldRepository.CropDescriptionForYear(field, fp1.CropYear - 1).Replace("Summerfallow", "Summer fallow");

			var fpBlends = fp1.IFertilityPlanBlends();
			var fertilityplancropplantingblends = fertilityplancropplanting.IFertilityPlanCropPlantingBlends();
			int blendIndex = 0;

			// Iterates the plan's blends, not the planting's, so every field gets one entry per
			// plan blend in the same order. A blend this planting does not use still yields an
			// entry, with only BlendIndex set.
			foreach (IFertilityPlanBlend fpBlend in fpBlends)
			{
				blendIndex++; //index is stable under any filtering
				var cropFertilityPlandReportBlend = CreateCropFertilityPlanReportBlend(blendIndex, fpBlend, fertilityplancropplantingblends, cropFertilityPlandReportField, farm, cropplanting1, fp1, totallers);
				cropFertilityPlandReportField.Blends.Add(cropFertilityPlandReportBlend);
			}
			
			// Plant and crop groups come from this single planting. FieldTotalCost is read after
			// the blend loop, so it includes the cost every blend added.
			var listOfCropPlanting = new List<ICropPlanting>() { cropplanting1 };
			var plantGroup = field.PlantGroupForCropPlantings(listOfCropPlanting);
			var cropGroup = field.CropGroupForCropPlantings(listOfCropPlanting);
			totallers.AcresTotaller.AddToAcreTotals(plantGroup, fieldAreaInFarmArea);
			totallers.CropTotaller.AddToCropGroupTotals(cropGroup, cropFertilityPlandReportField.FieldTotalCost(), fieldAreaInFarmArea);
			report.TotalFarmProjectedCost += cropFertilityPlandReportField.FieldTotalCost();
		}

		private static void CalculateTotalFarmProjectedAvgCost(CropFertilityPlanReportXML report)
		{
			// Zero total area gives 0 instead of dividing by zero; for example, a cost of 5000
			// over 250 area units gives 20.
			report.TotalFarmProjectedAvgCost = report.TotalAcres > 0 ? report.TotalFarmProjectedCost / report.TotalAcres : 0;
		}

		private static CropFertilityPlanReportBlend CreateCropFertilityPlanReportBlend(int blendIndex, IFertilityPlanBlend fpBlend1, List<IFertilityPlanCropPlantingBlend> fertilityplancropplantingblends, CropFertilityPlanReportField cropFertilityPlanReportField, IFarm farm, ICropPlanting cropplanting1, IFertilityPlan fp1, FertilityPlanReportTotallers totallers)
		{
			// Entries with a BlendID are matched to the planting by BlendID. An empty BlendID
			// means the entry is matched by fertilizer and application period instead.
			if (fpBlend1.BlendID != Guid.Empty)
			{
				return CreateCropFertilityPlanReportBlend_FromBlend(blendIndex, fpBlend1, fertilityplancropplantingblends, cropFertilityPlanReportField, farm, cropplanting1, fp1, totallers);
			}

			return CreateCropFertilityPlanReportBlend_FromFertilizer(blendIndex, fpBlend1, fertilityplancropplantingblends, cropFertilityPlanReportField, farm, cropplanting1, fp1, totallers);
		}

		private static CropFertilityPlanReportBlend CreateCropFertilityPlanReportBlend_FromBlend(int blendIndex, IFertilityPlanBlend fertilityPlanBlend, List<IFertilityPlanCropPlantingBlend> fertilityplancropplantingblends, CropFertilityPlanReportField cropFertilityPlanReportField, IFarm farm, ICropPlanting cropPlanting, IFertilityPlan fertilityPlan, FertilityPlanReportTotallers totallers)
		{
			var cropFertilityPlanReportBlend = new CropFertilityPlanReportBlend();
			cropFertilityPlanReportBlend.BlendIndex = blendIndex;
			// The first planting blend with the same BlendID wins. With no match, the entry is
			// returned with only its index and adds nothing to any total.
			var fertilityPlanCropPlantingblend = fertilityplancropplantingblends.FirstOrDefault(t => t.BlendID == fertilityPlanBlend.BlendID);
			if (fertilityPlanCropPlantingblend == null)
			{ return cropFertilityPlanReportBlend; }

			var blend = fertilityPlanBlend.IBlend;
			var field = cropPlanting.IField;
			cropFertilityPlanReportBlend.Quantity = fertilityPlanCropPlantingblend.Rate.ToString();
			// Always the blend's default units, unlike the fertilizer path, which picks metric
			// units when the farm is metric.
			cropFertilityPlanReportBlend.Unit = blend.DefaultUnits;
			AddToCropPlantingNPKSTotals(cropFertilityPlanReportField, fertilityPlanCropPlantingblend, farm.AreaUnitOfMeasure());
			AddToCropPlantingCostPerAcresTotals(cropFertilityPlanReportField, fertilityPlanCropPlantingblend, fertilityPlan, farm);

			var season = Season.FromApplicationPeriod(blend.ApplicationPeriod);
			var rateperarea = new RatePerArea(fertilityPlanCropPlantingblend.Rate, RatePerAreaUOMFactory.GetRatePerAreaUOM(blend.DefaultUnits));
			var acresAreaInFarmArea = new Area(cropPlanting.Acres, AreaUOM.LoadFromString(field.AcresUnit)).ConvertTo(AreaUOM.LoadFromString(farm.AcresUnit));

			// The blend totaller gets the raw rate and the planting area in farm units, not a
			// converted quantity.
			totallers.BlendTotaller.UpdateBlendTotal(blend, fertilityPlanCropPlantingblend.Rate, acresAreaInFarmArea);
			return cropFertilityPlanReportBlend;
		}

		private static void AddToCropPlantingNPKSTotals(CropFertilityPlanReportField cropFertilityPlanReportField, IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, AreaUOM areaUOM)
		{
			// Metric is decided from the area unit's name. TotalNPKS and the nutrient set
			// accumulate over every matched blend of the field.
			var isMetric = IFertilizer_Manager.IsMetric(areaUOM.AreaUnitName);
			cropFertilityPlanReportField.TotalNPKS += fertilityPlanCropPlantingBlend.npks_lbsPerAcre(isMetric);
			var nutrientQuantities = fertilityPlanCropPlantingBlend.NutrientQuantities(areaUOM);
			cropFertilityPlanReportField.TotalNutrientQuantity.AddNutrientQuantitySet(nutrientQuantities);
		}
		private static void AddToCropPlantingCostPerAcresTotals(CropFertilityPlanReportField cropFertilityPlanReportField, IFertilityPlanCropPlantingBlend fertilityPlanCropPlantingBlend, IFertilityPlan fertilityPlan, IFarm farm)
		{
			// Cost per acre for the plan's crop year; the sum across blends becomes the field's
			// per-area cost.
			var costPerAcreBlends = fertilityPlanCropPlantingBlend.FertilizerCostPerAcre(fertilityPlan.CropYear, farm);
			cropFertilityPlanReportField.totalPricePerAcreForField += costPerAcreBlends;
		}

		private static Quantity ConvertTotalQuantityForCropPlantingToReportUnits(Quantity totalQuantityForCropPlanting, IBlend blend)
		{
			// get to a known quantity of actual N
			if(totalQuantityForCropPlanting.QuantityUnit.QuantityOf is QuantityOfActualN)
			{ 
				totalQuantityForCropPlanting = QuantityOfActualN.ConvertToLbs(totalQuantityForCropPlanting, blend); // lbs Actual N
				return totalQuantityForCropPlanting.ConvertToNewUnits(new Tonnes());
				// found that even metric reports want to see the quantity of actual N in default units of pounds and then have that converted to tonnes.
			}
			else if(totalQuantityForCropPlanting.QuantityUnit is Lbs)
			{
				return totalQuantityForCropPlanting.ConvertToNewUnits(new Tonnes());
			}

			return totalQuantityForCropPlanting;
		}

		private static CropFertilityPlanReportBlend CreateCropFertilityPlanReportBlend_FromFertilizer(int blendIndex, IFertilityPlanBlend fertilityPlanBlend, List<IFertilityPlanCropPlantingBlend> fertilityplancropplantingblends, CropFertilityPlanReportField cropFertilityPlanReportField, IFarm farm, ICropPlanting cropPlanting, IFertilityPlan fertilityPlan, FertilityPlanReportTotallers totallers)
		{
			var cropFertilityPlanReportBlend = new CropFertilityPlanReportBlend();
			cropFertilityPlanReportBlend.BlendIndex = blendIndex;
			// Both fertilizer and application period must match, so the same fertilizer applied in
			// two periods maps to separate entries.
			var fertilityPlanCropPlantingblend = fertilityplancropplantingblends.FirstOrDefault(t => t.FertilizerID == fertilityPlanBlend.FertilizerID
				&& t.ApplicationPeriod == fertilityPlanBlend.ApplicationPeriod);
			// application period needs to be tested especially when fertilizer record doen't have the application period set
			if (fertilityPlanCropPlantingblend == null) { return cropFertilityPlanReportBlend; }

			var fertilizer = fertilityPlanBlend.IFertilizer;
			var field = cropPlanting.IField;
			// Metric here is decided from the farm's AcresUnit string and picks between the
			// fertilizer's metric and default units for the display unit and rate.
			var isMetric = IFertilizer_Manager.IsMetric(farm.AcresUnit);
			cropFertilityPlanReportBlend.Quantity = fertilityPlanCropPlantingblend.Rate.ToString();
			cropFertilityPlanReportBlend.Unit = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
			AddToCropPlantingNPKSTotals(cropFertilityPlanReportField, fertilityPlanCropPlantingblend, farm.AreaUnitOfMeasure());
			AddToCropPlantingCostPerAcresTotals(cropFertilityPlanReportField, fertilityPlanCropPlantingblend, fertilityPlan, farm);

			var season = Season.FromApplicationPeriod(fertilityPlanBlend.ApplicationPeriod);
			var rateperarea = new RatePerArea(fertilityPlanCropPlantingblend.Rate, RatePerAreaUOMFactory.GetRatePerAreaUOM(isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits));
			var acresAreaInFarmArea = new Area(cropPlanting.Acres, AreaUOM.LoadFromString(field.AcresUnit)).ConvertTo(AreaUOM.LoadFromString(farm.AcresUnit));

			// Rate times farm-unit area gives the planting's total quantity; for example, 100 lbs
			// per acre over 160 acres is 16000 lbs before conversion below.
			var totalQuantityForCropPlanting = ConvertTotalQuantityForCropPlantingToReportUnits((rateperarea * acresAreaInFarmArea), fertilizer, farm);

			// Product totals are kept per fertilizer together with farm, crop year and the season
			// taken from the plan blend's application period.
			totallers.ProductTotaller.AddFertilizerToTotals(fertilizer, totalQuantityForCropPlanting, farm, fertilityPlan.CropYear, season);

			return cropFertilityPlanReportBlend;
		}

		/// <summary>
		/// Actual N quantities are first turned into pounds using the fertilizer. Pounds or
		/// kilograms then become tonnes on a Canadian or hectare farm, or tons on a non-Canadian
		/// acre farm. Any other unit, or a farm matching neither rule, is returned unchanged.
		/// </summary>
		private static Quantity ConvertTotalQuantityForCropPlantingToReportUnits(Quantity totalQuantityForCropPlanting, IFertilizer fertilizer, IFarm farm)
		{
			// get to a known quantity of actual N
			if(totalQuantityForCropPlanting.QuantityUnit.QuantityOf is QuantityOfActualN)
			{ totalQuantityForCropPlanting = QuantityOfActualN.ConvertToLbs(totalQuantityForCropPlanting, fertilizer); } // lbs Actual N

			if(totalQuantityForCropPlanting.QuantityUnit is Lbs|| totalQuantityForCropPlanting.QuantityUnit is Kilograms)
			{ 
				// 1) get the right unit for Canada report
				var farmCountry = farm.Country;
				var farmAreaUOM = farm.AreaUnitOfMeasure();
				// Canada gets tonnes even when the farm measures in acres.
				if((farmCountry == "Canada" || farmAreaUOM is AreaUOMHectare ) && !(totalQuantityForCropPlanting.QuantityUnit is Tonnes))
				{ totalQuantityForCropPlanting = totalQuantityForCropPlanting.ConvertToNewUnits(new Tonnes()); }
				else if(farmCountry != "Canada" && farmAreaUOM is AreaUOMAcre && !(totalQuantityForCropPlanting.QuantityUnit is Tons))
				{ totalQuantityForCropPlanting = totalQuantityForCropPlanting.ConvertToNewUnits(new Tons()); }

			}

			return totalQuantityForCropPlanting;
		}
		
		/// <summary>
		/// ToLongDateString follows the current culture's long date pattern. The logo is loaded for
		/// the contact using the given temp directory.
		/// </summary>
		public CropFertilityPlanReportHeader LoadHeader(IContact contact, IFarm farm, string tempDirectoryPath, DateTime reportDatePrinted)
		{
			var header = new CropFertilityPlanReportHeader();
			header.Date = reportDatePrinted.ToLongDateString();
			header.ConsultantInfoLine1 = contact.FullName;
			// The cellular number is joined directly after "cell:" with no space; the footer
			// repeats this text.
			header.ConsultantInfoLine2 = "cell:" + contact.Cellular;
			header.FarmName = farm.FarmName;
			header.ConsultantLogo = _contactLogoLoader.Load(contact, tempDirectoryPath);
			return header;
		}
		/// <summary>
		/// The same consultant lines as the header, with no farm name or logo.
		/// </summary>
		public static CropFertilityPlanReportFooter LoadFooter(IContact contact, DateTime reportDatePrinted)
		{
			var footer = new CropFertilityPlanReportFooter();
			footer.ReportDate = reportDatePrinted.ToLongDateString();
			footer.ConsultantInfoLine1 = contact.FullName;
			footer.ConsultantInfoLine2 = "cell:" + contact.Cellular;
			return footer;
		}		
	}
}
