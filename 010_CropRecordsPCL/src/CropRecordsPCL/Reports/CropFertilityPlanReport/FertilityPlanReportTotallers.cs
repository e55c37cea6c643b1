/*
 * Holds the four totallers that one report uses and runs their closing steps. SetReport must be
 * called before any totaller is touched: it creates each one over the report's own total lists, so
 * totals land directly in the report, and both report types get an identical setup.
 * FinishAllTotallers runs once after all data is added.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
	[SRDITransient]
	public class FertilityPlanReportTotallers
	{
		public AcresTotaller AcresTotaller;
		public CropTotaller CropTotaller;
		public ProductTotaller ProductTotaller;
		public BlendTotaller BlendTotaller;
		private IFarmRepository _farmRepository;

		public FertilityPlanReportTotallers(IFarmRepository farmRepository)
		{
			_farmRepository = farmRepository;
		}
		
		public void SetReport(CropFertilityPlanReportXML report)
		{
			this.AcresTotaller = new AcresTotaller(report.AcreTotals);
			this.CropTotaller = new CropTotaller(report.CropTotals);
			// Only the product totaller needs the farm repository, and its totals list is given
			// through SetTotals rather than its constructor.
			this.ProductTotaller = new ProductTotaller(_farmRepository);
			this.ProductTotaller.SetTotals(report.ProductTotals);
			this.BlendTotaller = new BlendTotaller(report.AllBlendTotals);
		}
		public void SetReport(FertilityPlanReportXML report)
		{
			this.AcresTotaller = new AcresTotaller(report.AcreTotals);
			this.CropTotaller = new CropTotaller(report.CropTotals);
			this.ProductTotaller = new ProductTotaller(_farmRepository);
			this.ProductTotaller.SetTotals(report.ProductTotals);
			this.BlendTotaller = new BlendTotaller(report.AllBlendTotals);
		}

		public void FinishAllTotallers()
		{
			//this finishes the report and adds any summary data that still should be added. 
			this.CropTotaller.MoveCropTotalOtherToTheBottom();
			this.BlendTotaller.CalculateBlendTotals();
			this.ProductTotaller.ApplyConversionsAndRounding();
		}
	}

}
