/*
 * Extension method and its two data types for fetching one farm's stewardship report for a given
 * year. The request pairs the farm id with the year, and the result wraps the report together with
 * its own success flag.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.StewardshipReport
{
    public static class GetStewardshipManagementReportRequest
    {
        public static async Task<GetStewardshipManagementReportsResultDto> GetStewardshipManagementReport(this MELLAREXServerConnection serverConnection, Guid farmId, int year)
        {
            var request = new GetStewardshipManagementReportsRequestDto
            {
                FarmId = farmId,
                Year = year
            };

            var result = await serverConnection.SimpleServerRequest<GetStewardshipManagementReportsRequestDto, GetStewardshipManagementReportsResultDto>(request, CancellationToken.None).ConfigureAwait(false);

            // Null means the call failed; a result that is returned can still report Success false
            // on its own.
            return !result.Success ? null : result.Result;
        }
    }

    public class GetStewardshipManagementReportsRequestDto
    {
        public Guid FarmId { get; set; }
        public int Year { get; set; }
    }

    public class GetStewardshipManagementReportsResultDto
    {
        public StewardshipManagementReportDto ReportInfo { get; set; }
        public bool Success { get; set; }
    }
}
