/*
 * Carries the identifiers and display names that tie a tissue test sample to its field and field
 * area.
 */
using System;

namespace CropRecordsPCL.Models
{
	public class TissueTestSampleIDInfo
	{
		/// <summary>
		/// This is the only constructor and it sets every property, so the arguments always replace
		/// the property initializers below.
		/// </summary>
		public TissueTestSampleIDInfo(Guid TissueTestSampleNameID, string TissueTestSampleName, Guid FieldID, string FieldName, Guid tissueTestFieldAreaId)
		{
			this.TissueTestSampleNameID = TissueTestSampleNameID;
			this.TissueTestSampleName = TissueTestSampleName;
			this.FieldID = FieldID;
			this.FieldName = FieldName;
			this.TissueTestFieldAreaID = tissueTestFieldAreaId;
		}
		public System.Guid TissueTestSampleNameID { get; set; } = System.Guid.Empty;
		public string TissueTestSampleName { get; set; } = "";
		public System.Guid FieldID { get; set; } = System.Guid.Empty;
		public string FieldName { get; set; } = "";
		public System.Guid TissueTestFieldAreaID { get; set; } = System.Guid.Empty;
	}
}
