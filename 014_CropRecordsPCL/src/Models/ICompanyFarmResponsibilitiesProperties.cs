/*
 * Fields that give a farm contact a named responsibility for one company, farm and season.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmResponsibilitiesProperties {
        Guid CompanyFarmResponsibilityID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        string Responsibility { get; set; }
        string Season { get; set; }
    }
}
