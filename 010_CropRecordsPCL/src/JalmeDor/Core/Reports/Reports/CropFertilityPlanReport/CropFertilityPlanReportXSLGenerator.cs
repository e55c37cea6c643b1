/*
 * Writes the crop fertility plan stylesheet into the report's temp directory and records where it
 * went. GenerateXSL resolves CropFertilityReportStyleSheet from the service provider on each call
 * and creates the temp directory if it is missing. It then sets xslFileName to
 * CropFertilityPlanReport.xsl inside that directory and has the stylesheet save itself there from
 * the report's fertilityPlan and the given page size.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;

namespace JalmeDor.Core.Reports.Reports.CropFertilityPlanReport
{
	[SRDISingleton]
	public class CropFertilityPlanReportXSLGenerator
	{
		IServiceProvider _serviceProvider;

		public CropFertilityPlanReportXSLGenerator(IServiceProvider serviceProvider)
		{
			_serviceProvider = serviceProvider;
		}

		public void GenerateXSL(CropFertilityPlanReportXML cropFertilityPlanReportXml, XSLFO_PageSize pageSize)
		{
			var cropFertilityReportStyleSheet = _serviceProvider.GetRequiredService<CropFertilityReportStyleSheet>();

			var directory = cropFertilityPlanReportXml.TempDirectoryPath;

			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}

			// This is assigned before saving, so the report holds the same path that SaveAs writes
			// to.
			cropFertilityPlanReportXml.xslFileName = Path.Combine(directory, "CropFertilityPlanReport.xsl");

			cropFertilityReportStyleSheet.SaveAs(cropFertilityPlanReportXml.xslFileName, cropFertilityPlanReportXml.fertilityPlan, pageSize);
		}
	}
}
