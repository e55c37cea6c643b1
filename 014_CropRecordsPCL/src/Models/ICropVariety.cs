/*
 * Adds a crop navigation property and persistence calls to the variety properties. Reload returns
 * void.
 */
namespace CropRecordsPCL.Models
{
    public interface ICropVariety : ICropVarietyProperties
    {
        ICrop ICrop { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        void Reload();
        bool Save();
    }
}
