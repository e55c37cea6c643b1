/*
 * Event data holding one fertilizer ID, empty by default.
 */
using System;

namespace CropRecordsClientDB
{
	public class Fertilizer_EventArgs : CR_EventArgs
	{
		public Guid FertilizerID = Guid.Empty;
	}
}
