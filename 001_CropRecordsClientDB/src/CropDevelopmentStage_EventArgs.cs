/*
 * Event data holding the crop ID and stage ID that a change refers to.
 */
using System;
using Newtonsoft.Json;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
	public class CropDevelopmentStage_EventArgs : CR_EventArgs
	{


		public Guid CropID = Guid.Empty;

		public Guid CropDevelopmentStageID = Guid.Empty;
	}
}
