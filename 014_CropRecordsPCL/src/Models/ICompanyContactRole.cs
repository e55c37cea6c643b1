/*
 * Combines the company-contact role fields with generic role properties, and adds load, save and
 * delete by ID.
 */
using CropRecordsPCL.Role;

namespace CropRecordsPCL.Models
{
    public interface ICompanyContactRole : ICompanyContactRoleProperties, IRoleProperties
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid CompanyContactRoleIDToLoad);

        Guid RowID();

        void Save();
    }
}
