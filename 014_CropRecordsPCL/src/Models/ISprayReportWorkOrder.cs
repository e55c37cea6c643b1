/*
 * Joins a spray report to a field work order, holding both IDs and both objects, with a long
 * SortOrder for ordering the rows.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.Models
{
	// Migrated from 1.2.15
	public interface ISprayReportWorkOrder
	{
		IFieldWorkOrder IFieldWorkOrder { get; set; }
		Guid FieldWorkOrderID { get; set; }
		long SortOrder { get; set; }
		ISprayReport ISprayReport { get; set; }
		Guid SprayReportID { get; set; }
		Guid SprayReportWorkOrderID { get; set; }
		bool Delete();
		void Delete(bool AddRevision);
		Guid RowID();
		void Save();
	}
}
