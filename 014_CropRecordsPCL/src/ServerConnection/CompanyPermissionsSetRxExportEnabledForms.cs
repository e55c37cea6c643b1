/*
 * Request and result DTOs for setting one Rx export flag, marked obsolete and pointing callers to
 * the SetCompanyPermissions DTOs.
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    [Obsolete("Use SetCompanyPermissionsRequestDTO instead.")]
    public class CompanyPermissionsSetRxExportEnabledRequestDTO : BaseRequestDTO
    {
        public Guid CompanyID;
        public bool RxExportEnabled;
    }
    [Obsolete("Use SetCompanyPermissionsResultDTO instead.")]
    public class CompanyPermissionsSetRxExportEnabledResultDTO : BaseResultDTO<object>
    {
    }
}
