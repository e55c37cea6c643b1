/*
 * Event data that carries the ID of one air drill template row.
 */
using System;

namespace CropRecordsClientDB
{
	public class AirDrillTemplate_EventArgs : CR_EventArgs
	{
		public Guid AirDrillTemplateID = Guid.Empty;
	}
}
