/*
 * Extension method on the server connection that copies nine caller values into a request DTO,
 * sends it through SimpleServerRequest and returns the response DTO. It returns null when the
 * request wrapper reports failure.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AddOperationsPerformanceHistoryRequest
    {
        public static async Task<AddOperationsPerformanceHistoryResultDTO> AddOperationsPerformanceHistory(
            this MELLAREXServerConnection serverConnection,
            System.Guid operationsPerformanceRecordID,
            System.Guid createdByCompanyID,
            System.Guid companyID,
            System.Guid farmID,
            System.Guid fieldID,
            long createdTimeStampTicks,
            string detailsJson,
            string operation,
            double elapsedSeconds
            )
        {
            // Every DTO property is assigned here, so none of the DTO's defaults reach the server,
            // and a null detailsJson or operation goes out as null. The tick count and seconds are
            // copied unchanged into CreatedTimeStamp and ElapsedTime.
            var request = new AddOperationsPerformanceHistoryRequestDTO()
            {
                OperationsPerformanceRecordID = operationsPerformanceRecordID,
                CreatedByCompanyID = createdByCompanyID,
                CompanyID = companyID,
                FarmID = farmID,
                FieldID = fieldID,
                CreatedTimeStamp = createdTimeStampTicks,
                ElapsedTime = elapsedSeconds,
                DetailsJson = detailsJson,
                Operation = operation
            };

            var result = await serverConnection.SimpleServerRequest<AddOperationsPerformanceHistoryRequestDTO, AddOperationsPerformanceHistoryResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            // Only the wrapper's Success is checked, so a non-null return still needs its own
            // Success and Errors inspected.
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
