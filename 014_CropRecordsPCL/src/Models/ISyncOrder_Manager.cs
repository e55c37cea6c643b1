/*
 * Exposes a loader returning a list of every SyncOrder, for unit testing.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
	public interface ISyncOrder_Manager
	{
		List<SyncOrder> LoadAllSyncOrdersForUnitTesting();
	}
}
