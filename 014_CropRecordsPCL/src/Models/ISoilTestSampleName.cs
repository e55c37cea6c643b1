/*
 * Adds Load, Save, Delete, a SaveObject that takes the revision flag, and an ExistsInDatabase flag
 * to the sample name properties.
 */
using System;

namespace CropRecordsPCL.Models
{
	public interface ISoilTestSampleName : ISoilTestSampleNameProperties
	{
		bool Delete();
		bool Delete(bool AddRevision);
		bool Load(Guid SoilTestSampleNameIDToLoad);
		Guid RowID();
		bool Save();
		bool SaveObject(bool AddRevision);
		bool ExistsInDatabase { get; set; }
	}
}
