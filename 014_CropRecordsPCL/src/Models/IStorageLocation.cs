/*
 * Describes a storage location with type, name, categories, description, directions, a GPS
 * location ID, an owning company ID, an equipment ID, two identifier strings and an active flag;
 * Save and Delete return nothing.
 */
using System;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.Models
{
	public interface IStorageLocation
	{
		Guid StorageLocationID { get; set; }
		string StorageLocationType { get; set; }
		string StorageLocationName { get; set; }
		Guid GPSLocationID { get; set; }
		string Categories { get; set; }
		string Description { get; set; }
		string Directions { get; set; }
		Guid OwnedByCompanyID { get; set; }
		bool Active { get; set; }
		string Identifier1 { get; set; }
		string Identifier2 { get; set; }
		Guid EquipmentID { get; set; }
		bool ExistsInDatabase { get; set; }



		void Save();
		void Delete();

	}

}
