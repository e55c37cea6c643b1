/*
 * Plain carrier for one stewardship management entry of a crop planting: the management type, the
 * qualification, the contact and a last-changed value held as a long.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsPCL.ServerConnection
{
	public class CropPlantingStewardshipManagementDto : ICropPlantingStewardshipManagementDto
	{
		public Guid CropPlantingId { get; set; }
		public StewardshipManagementType ManagementType { get; set; }
		public StewardshipQualification Qualification { get; set; }
		public Guid ContactId { get; set; }
		public long DateLastChanged { get; set; }
	}
}
