/*
 * Records which soil test report format a company uses by default.
 */
#nullable enable

namespace CropRecordsPCL.Models {
    public interface ICompanyDefaultSoilTestFormatProperties {
        Guid CompanyID { get; set; }
        Guid SoilTestReportFormatID { get; set; }
    }
}
