/*
 * Flat data carrier that joins a crop planting's stewardship management entry with the planting's
 * own properties. One object can therefore be used as both an
 * ICropPlantingStewardshipManagementDto and an ICropPlantingProperties.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsPCL.ServerConnection
{
	public class CombinedCropPlantingStewardshipQualificationsDto : ICropPlantingStewardshipManagementDto, ICropPlantingProperties
	{
		public Guid CropPlantingId { get; set; }
		public StewardshipManagementType ManagementType { get; set; }
		public StewardshipQualification Qualification { get; set; }
		public Guid ContactId { get; set; }
		public long DateLastChanged { get; set; }
		public double Acres { get; set; }
		public bool AcresLinkedToField { get; set; }
		public bool Active { get; set; }
		/// <summary>
		/// CropPlantingID and CropPlantingId above are two separate properties, because C# names
		/// are case-sensitive. Setting one leaves the other at Guid.Empty, so each interface's
		/// users see only their own copy.
		/// </summary>
		public Guid CropPlantingID { get; set; }
		public string CropToEast { get; set; }
		public string CropToNorth { get; set; }
		public string CropToSouth { get; set; }
		public string CropToWest { get; set; }
		public int CropYear { get; set; }
		public Guid FarmID { get; set; }
		public Guid FieldID { get; set; }
		public Guid FieldRegionID { get; set; }
		public short HarvestPercentComplete { get; set; }
		public string PlantingDescription { get; set; }
		public short SeedingPercentComplete { get; set; }
		public string FieldName { get; set; }
		public string DistinctCrops { get; set; }
		public string DistinctCropGroups { get; set; }
		public DateOnly StartDate { get; set; }
		public DateOnly EndDate { get; set; }
	}
}
