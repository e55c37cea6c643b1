/*
 * Declares a named LorbeBex record with notes, a latitude/longitude pair, a last-known time as a
 * long, location text fields and a legal field boundary WKT string, plus bool-returning Load, Save
 * and Delete.
 */
using System;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.Models
{
	public interface ILorbeBex
	{
		string LorbeBexName { get; set; }

		// v 0.1.1
		string Notes { get; set; }

		double Latitude { get; set; }
		double Longitude { get; set; }
		long LastKnownDateTicks { get; set; }

		//0.84.72.0
		string LandLocation { get; set; }
		//0.84.72.0
		string Country { get; set; }
		string State { get; set; }
		string City { get; set; }
		//0.84.72.0
		string LegalFieldBoundryWKT { get; set; }
		bool Delete();
		bool Delete(bool AddRevision);
		bool Load(Guid FarmEquipmentIDToLoad);

		Guid RowID();
		bool Save();
	}
}
