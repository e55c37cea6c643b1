/*
 * A named soil sample package owned by a company, ordered by a numeric sort value, with load,
 * reload, save and delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ICompanySoilSamplePackage
    {
        Guid CompanyID { get; set; }

        Guid CompanySoilSamplePackageID { get; set; }

        string SoilSamplePackageName { get; set; }

        long SortOrder { get; set; }

        void Delete();

        /// <summary>
        /// This overload lets the caller choose whether the delete adds a revision entry.
        /// </summary>
        void Delete(bool AddRevision);

        bool Load(Guid CompanySoilSamplePackageIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
