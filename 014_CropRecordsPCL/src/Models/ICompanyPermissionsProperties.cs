using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// Features for Company control permissions
    /// </summary>
    public interface ICompanyPermissionsProperties {
        /// <summary>
        /// This holds the feature switches for one company.
        /// </summary>
        Guid CompanyID { get; set; }
        bool RxExportEnabled { get; set; }
        bool TelveVexReportingEnabled { get; set; }
    }
}
