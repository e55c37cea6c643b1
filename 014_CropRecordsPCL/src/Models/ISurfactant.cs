/*
 * Names a surfactant by Guid and name, with Delete and RowID.
 */
using System;

namespace CropRecordsPCL.Models
{
	public interface ISurfactant
	{
		Guid SurfactantID { get; set; }
		string SurfactantName { get; set; }
		void Delete();
		void Delete(bool AddRevision);
		Guid RowID();
	}
}
