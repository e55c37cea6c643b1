/*
 * Requests a desktop usage report for one company and defines the DTOs it travels in.
 * GetAdminDesktopUsageReport puts the company ID in the request, sends it without cancellation,
 * and returns the server's result or, on failure, an empty report. The result nests contacts, each
 * with their own devices, so a report is a two-level tree of people and machines.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetDesktopUsageReportRequest
    {
        public static async Task<AdminGetDesktopUsageReportResultDTO> GetAdminDesktopUsageReport(
            this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            AdminGetDesktopUsageReportRequestDTO request = new AdminGetDesktopUsageReportRequestDTO
            {
                CompanyID = companyID,
            };

            SRServerRequestResult<AdminGetDesktopUsageReportResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetDesktopUsageReportRequestDTO, AdminGetDesktopUsageReportResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetDesktopUsageReportResultDTO();
        }
    }

    public class AdminGetDesktopUsageReportRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;
    }

    public class AdminGetDesktopUsageReportResultDTO
    {
        /// <summary>
        /// Starts as an empty list, so an empty or failed report can be enumerated without a null
        /// check.
        /// </summary>
        public List<AdminDesktopUsageReportContactDTO> Contacts { get; set; } = new List<AdminDesktopUsageReportContactDTO>();
    }

    public class AdminDesktopUsageReportContactDTO
    {
        public Guid ContactID { get; set; } = Guid.Empty;
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        /// <summary>
        /// Each contact's device list also starts empty, so both levels of the tree can be walked
        /// without null checks.
        /// </summary>
        public List<AdminDesktopUsageReportDeviceDTO> Devices { get; set; } = new List<AdminDesktopUsageReportDeviceDTO>();
    }

    public class AdminDesktopUsageReportDeviceDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        public string LastAccessPlatform { get; set; } = "";
        public string LastAccessVersion { get; set; } = "";
        public long LastAccessTimeStamp { get; set; }
        public bool Decommissioned { get; set; }
        public bool HasFileSynced { get; set; }
        public long LastFileSyncUploadDateTicks { get; set; }
    }
}
