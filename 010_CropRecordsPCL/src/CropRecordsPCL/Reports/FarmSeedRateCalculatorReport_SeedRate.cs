/*
 * One seed rate row of the report, written as a "SeedRate" element with every value already
 * formatted as text. Rows compare by their crop and variety string alone, which lets List.Sort
 * order them alphabetically.
 */
using System;
using System.Xml.Serialization;

namespace CropRecordsPCL.Reports
{
	[XmlType ("SeedRate")]
	public class FarmSeedRateCalculatorReport_SeedRate : IComparable<FarmSeedRateCalculatorReport_SeedRate>
	{
		public string CropAndVariety { get; set; } = "";
		public string SeedLot { get; set; } = "";
		public string TKW { get;set;} = "";
		public string DesiredPlantStand { get;set;} = "";
		public string Germination { get;set;} = "";
		public string Mortality { get;set;} = "";
		public string SeedingRate { get;set;} = "";
		public string AltSeedingRate { get;set;} = "";

		/// <summary>
		/// string.CompareTo is culture-sensitive. Rows with the same crop and variety compare as
		/// equal.
		/// </summary>
		public int CompareTo (FarmSeedRateCalculatorReport_SeedRate item2)
		{
			return (this.CropAndVariety.CompareTo(item2.CropAndVariety));
		}

	}

}
