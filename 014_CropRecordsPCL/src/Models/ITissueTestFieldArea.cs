/*
 * Names a tissue test field area, with a sort order, an obsolete flag and bool-returning Load,
 * Save and Delete.
 */
using System;

namespace CropRecordsPCL.Models
{
	public interface ITissueTestFieldArea
	{
		string FieldArea { get; set; }
		bool Obsolete { get; set; }
		long SortOrder { get; set; }
		Guid TissueTestFieldAreaID { get; set; }
		bool Delete();
		bool Delete(bool AddRevision);
		bool Load(Guid TissueTestFieldAreaIDToLoad);
		Guid RowID();
		bool Save();
	}
}
