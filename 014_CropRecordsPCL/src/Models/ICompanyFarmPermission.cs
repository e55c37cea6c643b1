/*
 * A saveable company permission on a farm. It can be filled from a System.Data row through
 * LoadFromDataRow instead of being loaded by ID.
 */
using CropRecordsPCL.Role;
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmPermission : ICompanyFarmPermissionProperties, IRoleProperties {
        void Delete();
        void Delete(bool AddRevision);

        bool Load(Guid CompanyFarmPermissionIDToLoad);

        bool LoadFromDataRow(System.Data.DataRow dr1);

        Guid RowID();

        void Save();
    }
}
