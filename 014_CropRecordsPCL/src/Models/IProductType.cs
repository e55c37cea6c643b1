/*
 * A named, sortable product type that offers bool-returning save and delete calls but no Load
 * method.
 */
namespace CropRecordsPCL.Models
{
    public interface IProductType
    {
        System.Guid ProductTypeID { get; set; }
        string ProductTypeName { get; set; }
        long SortOrder { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        System.Guid RowID();
        bool Save();
    }
}
