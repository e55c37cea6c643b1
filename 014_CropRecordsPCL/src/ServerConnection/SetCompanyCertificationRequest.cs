/*
 * Records a certification for a company on the server. The extension method takes type, category
 * and agreement text from the caller, stamps today's UTC date as the certification date, and
 * computes the expiry with GetNextJulyFirst. It sends the request and returns null when the
 * request wrapper reports failure, otherwise the server's result.
 */
using System;

using System.Threading.Tasks;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class SetCompanyCertificationRequestDTO
    {
        /// <summary>
        /// Filled from the method's companyID parameter, although the field name allows a farm id.
        /// </summary>
        public Guid CompanyOrFarmID { get; set; } = Guid.Empty;
        public string CertificationType { get; set; } = string.Empty;
        public string CertificationCategory { get; set; } = string.Empty;
        public DateTime CertificationDate { get; set; } = DateTime.MinValue;
        public DateTime ExpiryDate { get; set; } = DateTime.MinValue;
        public string Agreement { get; set; } = string.Empty;

    }

    public class SetCompanyCertificationResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

    }

    public static class SetCompanyCertificationRequest
    {
        public static async Task<SetCompanyCertificationResultDTO> SetCompanyCertification(this MELLAREXServerConnection serverConnection, Guid companyID, string certificationType, string certificationCategory, string agreement)
        {

            var requestDTO = new SetCompanyCertificationRequestDTO()
            {
                CompanyOrFarmID = companyID,
                CertificationType = certificationType,
                CertificationCategory = certificationCategory,
                CertificationDate = DateTime.UtcNow.Date,
                ExpiryDate = GetNextJulyFirst(),
                Agreement = agreement
            };

            var requestResult = await serverConnection.SimpleServerRequest<SetCompanyCertificationRequestDTO, SetCompanyCertificationResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }

        /// <summary>
        /// Returns July 1 of the current year if now is on or before June 24 at midnight of that
        /// year, and otherwise July 1 of the next year. Example: March 10 gives July 1 of the same
        /// year; June 28 gives July 1 of the following year. Because the cutoff is midnight, any
        /// time later on June 24 already moves to the next year. It reads local time through
        /// DateTime.Now, unlike the UTC certification date.
        /// </summary>
        private static DateTime GetNextJulyFirst()
        {
            var currentYear = DateTime.Now.Year;

            var currentYearJulyFirst = new DateTime(currentYear, 7, 1);
            currentYearJulyFirst = currentYearJulyFirst.Date;


            if (DateTime.Now <= currentYearJulyFirst.AddDays(-7))
                return currentYearJulyFirst;

            var nextYearJulyFirst = new DateTime(currentYear + 1, 7, 1);
            return nextYearJulyFirst.Date;
        }

    }
}
