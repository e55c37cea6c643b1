/*
 * Offers two extension methods that ask the server which dates had ElnoRex operations on one field
 * within a date range, and for what crop. One method narrows the query to a single ElnoRex by
 * name. Each sends its own request DTO, but both share one reply type and both return null when
 * the call fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetElnoRexOperationDatesAndCropsForFieldInDateRangeRequest
    {
        /// <summary>
        /// Start and End are sent as given; this method neither checks that Start precedes End nor
        /// converts them.
        /// </summary>
        public static async Task<GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO> GetElnoRexOperationDatesAndCropsForSingleElnoRexAndField(this MELLAREXServerConnection serverConnection, string elnoRexName, Guid fieldId, DateTime start, DateTime end)
        {
            var request = new GetElnoRexOperationDatesAndCropsForSingleElnoRexAndFieldRequestDTO { ElnoRexName = elnoRexName, FieldId = fieldId, Start = start, End = end };
            var result = await serverConnection.SimpleServerRequest<GetElnoRexOperationDatesAndCropsForSingleElnoRexAndFieldRequestDTO, GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO>(request).ConfigureAwait(false);
            if (!result.Success)
            {

                return null;
            }

            return result.Result;
        }

        public static async Task<GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO> GetElnoRexOperationDatesAndCropsForFieldInDateRange(this MELLAREXServerConnection serverConnection, Guid fieldId, DateTime start, DateTime end)
        {
            var request = new GetElnoRexOperationDatesAndCropsForFieldInDateRangeRequestDTO { FieldId = fieldId, Start = start, End = end };
            var result = await serverConnection.SimpleServerRequest<GetElnoRexOperationDatesAndCropsForFieldInDateRangeRequestDTO, GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO>(request).ConfigureAwait(false);
            if (!result.Success)
            {

                return null;
            }

            return result.Result;
        }
    }

    /// <summary>
    /// Uses public fields rather than properties, like the other request DTO in this file.
    /// </summary>
    public class GetElnoRexOperationDatesAndCropsForFieldInDateRangeRequestDTO
    {
        public Guid FieldId;
        public DateTime Start;
        public DateTime End;
    }

    /// <summary>
    /// The payload maps each date to a tuple of a count and a message. Crop is a single string for
    /// the whole reply rather than one per date.
    /// </summary>
    public class GetElnoRexOperationDatesAndCropsForFieldInDateRangeResultDTO : BaseResultDTO<Dictionary<DateTime, (long count, string message)>>
    {
        public string Crop;
    }

    public class GetElnoRexOperationDatesAndCropsForSingleElnoRexAndFieldRequestDTO
    {
        public string ElnoRexName;
        public Guid FieldId;
        public DateTime Start;
        public DateTime End;
    }
}
