/*
 * Declares a single contract for building one soil test row of a variable rate map report from
 * field, farm and prescription data.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
	public interface IVariableRateMapReportSoilTestLoader
	{
		VariableRateMapReportSoilTest GetSoilTestRow(ISoilTestFieldArea soilTestFieldArea, double percentOfField, IVariableRatePrescription variableRatePrescription, IField field, IFarm farm, bool use_P_Olsen, int maxSoilTestNYear, System.Collections.Generic.List<int> mostRecentThreeNYears);
	}
}
