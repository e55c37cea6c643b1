/*
 * Event data that carries the ID of one air drill packer type row.
 */
using System;

namespace CropRecordsClientDB
{
	public class AirDrillPackerType_EventArgs : CR_EventArgs
	{
		public Guid AirDrillPackerTypeID = Guid.Empty;
	}
}
