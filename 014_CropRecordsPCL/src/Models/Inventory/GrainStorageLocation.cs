/*
 * Describes a grain storage location through ID, type, name, GPS, owner and equipment references.
 * Members without an access modifier are private to the class, so outside code reaches only Save,
 * Delete and Empty.
 */
namespace CropRecordsPCL.Models.Inventory
{
    public class GrainStorageLocation
    {
        bool ExistsInDatabase { get; set; }

        Guid GrainStorageLocationID { get; set; }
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
        
        public void Save()
        {
        }
        
        public void Delete()
        {
        }
        
        public void Empty(IContact contact)
        {
            
        }
    }
}
