/*
 * Properties of a harvest field operation. Guids link it to a harvest work order and a field
 * operation, and it also holds notes and an operation type string.
 */
using System;
using SQLite;

namespace CropRecordsPCL.Models.Harvest.FieldOperationHarvest
{
	public interface IFieldOperationHarvestProperties
	{
		Guid FieldOperationHarvestID { get; set; }
		Guid FieldWorkOrderHarvestID { get; set; }
		Guid FieldOperationID { get; set; }
		string Notes { get; set; }
		string HarvestOperationType { get; set; }
	}
}
