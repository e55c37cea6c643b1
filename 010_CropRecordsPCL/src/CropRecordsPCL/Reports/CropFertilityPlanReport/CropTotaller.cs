using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
	public class CropTotaller
	{
		private readonly List<CropFertilityPlanCropTotal> _CropTotals;

		public CropTotaller(List<CropFertilityPlanCropTotal> cropTotals)
		{
			_CropTotals = cropTotals;
		}

		/// <summary>
		/// An empty crop group is totalled under "Unknown". Matching uses the exact group name, so a
		/// new group is added only to an existing group with the same name.
		/// </summary>
		public void AddToCropGroupTotals(string cropGroup, double fieldTotalCost, Area area)
		{
			var cropGroup2 = cropGroup == "" ? "Unknown" : cropGroup;
			var cropTotal = _CropTotals.FirstOrDefault(t => t.CropGroup == cropGroup2);
			if (cropTotal != null)
			{
				cropTotal.TotalCost += fieldTotalCost;
				cropTotal.TotalAcres += area.Value;
			}
			else
			{
				var newCropTotal = new CropFertilityPlanCropTotal(cropGroup2, fieldTotalCost, area.Value);
				_CropTotals.Add(newCropTotal);
			}
		}

		/// <summary>
		/// Each "Other" total is removed and appended, keeping the rest in order and putting
		/// "Other" rows last.
		/// </summary>
		public void MoveCropTotalOtherToTheBottom()
		{
			var otherCropTotals = _CropTotals.Where(t => t.CropGroup == "Other").ToList();
			foreach(var otherCropTotal in otherCropTotals)
			{
				_CropTotals.Remove(otherCropTotal);
				_CropTotals.Add(otherCropTotal);
			}
		}
	}
}
