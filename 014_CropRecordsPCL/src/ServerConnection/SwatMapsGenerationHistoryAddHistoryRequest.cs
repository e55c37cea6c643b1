/*
 * Records one SWAT map generation history entry on the server. The method copies its eleven
 * arguments into a request DTO and returns the reply, or null when the call fails. The reply
 * carries only Errors and Success flags, and the method reads neither.
 */
namespace CropRecordsPCL.ServerConnection
{
    public static class SwatMapsGenerationAddHistoryRequest
    {
        /// <summary>
        /// The caller supplies the history id, so this method does not create one, and the
        /// timestamp arrives as a tick count.
        /// </summary>
        public static async Task<SwatMapsGenerationAddHistoryResultDTO> SwatMapsGenerationAddHistory(this MELLAREXServerConnection serverConnection, Guid swatMapsGenerationHistoryID, Guid createdByCompanyID, Guid companyID, Guid farmID, 
            Guid fieldID, long createdTimeStampTicks, string description, string detailsJson, double acresGPS, double billingAcres, double demoAcres)
        {
            // createdTimeStampTicks lands in CreatedTimeStamp unchanged, and detailsJson is sent
            // as the string it is, without parsing.
            var request = new SwatMapsGenerationAddHistoryRequestDTO()
            {
                SwatMapsGenerationHistoryID = swatMapsGenerationHistoryID,
                CreatedByCompanyID = createdByCompanyID,
                CompanyID = companyID,
                FarmID = farmID,
                FieldID = fieldID,
                CreatedTimeStamp = createdTimeStampTicks,
                Description = description,
                DetailsJson = detailsJson,
                AcresGPS = acresGPS,
                BillingAcres = billingAcres,
                DemoAcres = demoAcres
            };
            var result = await serverConnection.SimpleServerRequest<SwatMapsGenerationAddHistoryRequestDTO, SwatMapsGenerationAddHistoryResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class SwatMapsGenerationAddHistoryRequestDTO
    {
        public Guid SwatMapsGenerationHistoryID { get; set; } = Guid.Empty;
        public Guid CreatedByCompanyID { get; set; } = Guid.Empty;

        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds a tick count as a long; the method above always replaces the default 0L when it
        /// builds the request.
        /// </summary>
        public long CreatedTimeStamp { get; set; } = 0L;
        public string Description { get; set; } = "";
        public string DetailsJson { get; set; } = "";
        /// <summary>
        /// The three acre figures stay separate: GPS acres, billing acres and demo acres each
        /// travel as their own double.
        /// </summary>
        public double AcresGPS { get; set; }
        public double BillingAcres { get; set; }
        public double DemoAcres { get; set; }
    }

    public class SwatMapsGenerationAddHistoryResultDTO
    {
        public bool Errors { get; set; }

        public bool Success { get; set; }
    }
}
