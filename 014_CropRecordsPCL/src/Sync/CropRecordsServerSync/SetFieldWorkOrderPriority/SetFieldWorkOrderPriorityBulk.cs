/*
 * Holds one field work order's ID, sort order, field name and priority.
 */
namespace CropRecordsPCL.Sync.CropRecordsServerSync.SetFieldWorkOrderPriority
{
	public class SetFieldWorkOrderPriorityBulk
	{
		public Guid FieldWorkOrderID { get; set; }
		public long SortOrder { get; set; }
		public String FieldName { get; set; }

		public int Priority { get; set; }

	}

}
