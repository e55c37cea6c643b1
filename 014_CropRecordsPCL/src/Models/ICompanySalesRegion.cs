/*
 * Adds load, reload, save and delete to the sales region properties.
 */
using CropRecordsPCL.Models.Company.CompanySalesRegions;

namespace CropRecordsPCL.Models
{
    public interface ICompanySalesRegion : ICompanySalesRegionProperties
    {
        void Delete();
        void Delete(bool AddRevision);
        bool Load(System.Guid CompanySalesRegionIDToLoad);
        bool Reload();
        System.Guid RowID();
        void Save();
    }
}
