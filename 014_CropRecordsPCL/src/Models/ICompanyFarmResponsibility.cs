/*
 * Adds persistence and links to the company, farm and farm contact on top of the responsibility
 * fields.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmResponsibility : ICompanyFarmResponsibilitiesProperties {
        /// <summary>
        /// These links are nullable, so callers must check them before use.
        /// </summary>
        ICompany? ICompany { get; set; }

        IFarm? IFarm { get; set; }

        IFarmContact? IFarmContact { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid CompanyFarmResponsibilityIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
