/*
 * Gives each synced object a settable Guid RowID that identifies its row.
 */
using System;

namespace CropRecordsPCL.Sync
{
	public interface ISyncObject
	{
		Guid RowID { get; set; }
	}
}
