/*
 * Links one crop planting to a contact with a stewardship management type and qualification, and
 * stamps the change as a long value.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsPCL.ServerConnection
{
	public interface ICropPlantingStewardshipManagementDto
	{
		Guid CropPlantingId { get; set; }
		StewardshipManagementType ManagementType { get; set; }
		StewardshipQualification Qualification { get; set; }
		Guid ContactId { get; set; }
		long DateLastChanged { get; set; }
	}
}
