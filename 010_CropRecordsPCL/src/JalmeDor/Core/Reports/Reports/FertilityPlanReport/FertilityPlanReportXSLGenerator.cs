/*
 * Writes the fertility plan stylesheet into a report's temp directory and stores its path in
 * xslFileName. Both GenerateXSL overloads resolve FertilityPlanReportStyleSheet from the service
 * provider on each call and ensure the directory exists. Both target the same
 * FertilityPlanReport.xsl path and pass the report's IncludePricing flag. They differ only in
 * where the data comes from: the first uses the report's own fertilityPlan, and the second uses
 * caller-supplied FertilityPlanStyleSheetData.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.FertilityPlanReport;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;

namespace JalmeDor.Core.Reports.Reports.FertilityPlanReport
{
	[SRDISingleton]
	public class FertilityPlanReportXSLGenerator
	{
		IServiceProvider _serviceProvider;

		public FertilityPlanReportXSLGenerator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void GenerateXSL(FertilityPlanReportXML report, XSLFO_PageSize pageSize)
		{
			var fertilityPlanReportStyleSheet = _serviceProvider.GetRequiredService<FertilityPlanReportStyleSheet>();

			EnsureTempDirectory(report);

			report.xslFileName = Path.Combine(report.TempDirectoryPath, "FertilityPlanReport.xsl");

			fertilityPlanReportStyleSheet.SaveAs(report.xslFileName, report.fertilityPlan, pageSize, report.IncludePricing);
		}

		public void GenerateXSL(FertilityPlanReportXML report, FertilityPlanStyleSheetData styleSheetData, XSLFO_PageSize pageSize)
		{
			var fertilityPlanReportStyleSheet = _serviceProvider.GetRequiredService<FertilityPlanReportStyleSheet>();

			EnsureTempDirectory(report);

			report.xslFileName = Path.Combine(report.TempDirectoryPath, "FertilityPlanReport.xsl");

			fertilityPlanReportStyleSheet.SaveAs(report.xslFileName, styleSheetData, pageSize, report.IncludePricing);
		}

		/// <summary>
		/// Directory.CreateDirectory also creates any missing parent folders, so a nested
		/// TempDirectoryPath works.
		/// </summary>
		private static void EnsureTempDirectory(FertilityPlanReportXML report)
		{
			var directory = report.TempDirectoryPath;

			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
		}
	}
}
