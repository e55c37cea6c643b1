/*
 * Pairs a table name with a numeric priority for ordering synchronization.
 */
namespace CropRecordsPCL.Models
{
	public class SyncOrder
	{
		public string TableName { get; set; }
        public long Priority { get; set; }

		public SyncOrder(string tableName, long priority)
		{
			TableName = tableName;
			Priority = priority;
		}
	}
}
