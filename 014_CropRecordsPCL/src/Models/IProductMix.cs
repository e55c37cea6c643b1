/*
 * A described product mix tied to a company, crop and crop variety by Guid, with a sort order.
 * Save and Delete return void, while Load and Reload return bool.
 */
namespace CropRecordsPCL.Models
{
    public interface IProductMix
    {
        System.Guid CompanyID { get; set; }
        System.Guid CropID { get; set; }
        System.Guid CropVarietyID { get; set; }
        string Description { get; set; }
        System.Guid ProductMixID { get; set; }
        long SortOrder { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(System.Guid ProductMixIDToLoad);
        bool Reload();
        System.Guid RowID();
        void Save();
    }
}
