using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Services;

/// <summary>
/// Builds a ElnoRex report for one field.
/// </summary>
public interface IElnoRexReportGeneratorService
{
	/// <summary>
	/// quality defaults to 96 when not passed.
	/// </summary>
	Task<String> GenerateReport(IField field, DateTime activityDateStart, DateTime activityDateEnd,
		string farmName, List<string> detectionTypes, string notes, int quality = 96);
}
