/*
 * Plain data holder for one row: crop text, two GUIDs, and a rate and a total required amount,
 * each with its own unit string.
 */
using System;

namespace DalbeZo.Views
{
    class FieldWorkOrderRateRow
	{
		public string Crop { get; set; }

		public Guid FieldWorkOrderSeedRateID { get; set; }

		public Guid CropPlantingVarietyID { get; set; }

		public double Rate { get; set; }

		public string RateUnit { get; set; }

		public double TotalRequired { get; set; }

		public string TotalRequiredUnit { get; set; }            
    }
}
