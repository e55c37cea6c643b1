/*
 * Extension method and data types for saving a farm's stewardship report for one year, with
 * comments, a crop-group flag and a contact id. The request is stamped with the current time, and
 * the method returns whether the call succeeded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.StewardshipReport
{
    public static class UpdateStewardshipManagementReportRequest
    {
        public static async Task<bool> UpdateStewardshipManagementReport(this MELLAREXServerConnection serverConnection, 
            Guid farmId, int year, string comments, bool useCropGroup, Guid contactId)
        {
            // DateLastChangedTicks comes from DateTime.Now, the device's local time, so the same
            // moment gives different tick values in different time zones.
            var request = new UpdateStewardshipManagementReportRequestDto { FarmId = farmId, Year = year, Comments = comments, UseCropGroup = useCropGroup, ContactId = contactId, DateLastChangedTicks = DateTime.Now.Ticks};
            var result = await serverConnection.SimpleServerRequest<UpdateStewardshipManagementReportRequestDto, UpdateStewardshipManagementReportResultDto>(request, CancellationToken.None).ConfigureAwait(false);

            // Only the call's success is reported; the Success property of the result type is
            // never read here.
            return result.Success;
        }
    }

    public class UpdateStewardshipManagementReportRequestDto
    {
        public Guid FarmId { get; set; }
        public int Year { get; set; }
        public string Comments { get; set; }
        public bool UseCropGroup { get; set; }
        public Guid ContactId { get; set; }
        public long DateLastChangedTicks { get; set; }
    }

    public class UpdateStewardshipManagementReportResultDto
    {
        public bool Success { get; set; }
    }
}
