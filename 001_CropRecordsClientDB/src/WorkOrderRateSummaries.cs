/*
 * Three plain holders for a rate, its acres and whether it matches the work order, each with the
 * identity of a seed variety, blend or fertilizer. Text fields start empty and IDs start as
 * Guid.Empty, so a new instance holds no null strings.
 */
using System;

namespace CropRecordsClientDB
{
	internal class SeedRateSummary
	{
		public double Rate;
		public double Acres;
		public bool MatchesWorkOrder;
		public string CropVarietyName = "";
		public string CropAndVarietyString = "";
		public Guid CropVarietyID = Guid.Empty;
		public string RateUnit = "";
		public Guid FieldWorkOrderSeedRateID = Guid.Empty;
	}

	internal class BlendSummary
	{
		public double Rate;
		public double Acres;
		public bool MatchesWorkOrder;
		public Guid BlendID = Guid.Empty;
		public string BlendName = "";
		public string RateUnit = "";
	}

	internal class FertilizerSummary
	{
		public double Rate;
		public double Acres;
		public bool MatchesWorkOrder;
		public Guid FertilizerID = Guid.Empty;
		public string FertilizerName = "";
		public string RateUnit = "";
	}
}
