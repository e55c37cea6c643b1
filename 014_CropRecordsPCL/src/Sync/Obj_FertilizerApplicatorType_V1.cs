/*
 * Holds one fertilizer applicator type name and an Obsolete flag as a sync record. RowID reads and
 * writes FertilizerApplicatorTypeID. The constructor starts the Guid at Guid.Empty and the name at
 * "".
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_FertilizerApplicatorType_V1 : ISyncObject
	{
		//
		// Interface required methods
		//
		public Guid RowID { get { return this.FertilizerApplicatorTypeID;} set { FertilizerApplicatorTypeID= value;}}

		//
		// Object Class
		//
		public Obj_FertilizerApplicatorType_V1()
		{
			FertilizerApplicatorTypeID = Guid.Empty;
			ApplicatorType = "";
			Obsolete = false;
		}

		//
		// Implementation
		//
		[JsonProperty]
		public Guid FertilizerApplicatorTypeID {get; set;}
		[JsonProperty]
		public string ApplicatorType {get; set; }
		[JsonProperty]
		public bool Obsolete {get; set; }
	}
}
