/*
 * Fetches stored ERA5 readings for one field, position and year, and defines the request, result
 * and row DTOs. GetAdminEra5Data copies its four arguments into the request, sends it without
 * cancellation, and falls back to an empty row list on failure. Each returned row is one reading
 * at a timestamp with a set of float variables, and Era5Deaccumulator.DailyPrecipitationMm takes
 * these rows and groups them by day.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminGetEra5DataRequest
    {
        public static async Task<AdminGetEra5DataResultDTO> GetAdminEra5Data(
            this MELLAREXServerConnection serverConnection,
            Guid fieldID,
            double latitude,
            double longitude,
            int year)
        {
            AdminGetEra5DataRequestDTO request = new AdminGetEra5DataRequestDTO
            {
                FieldID = fieldID,
                Latitude = latitude,
                Longitude = longitude,
                Year = year
            };

            SRServerRequestResult<AdminGetEra5DataResultDTO> serverRequestResult =
                await serverConnection.SimpleServerRequest<AdminGetEra5DataRequestDTO, AdminGetEra5DataResultDTO>(
                    request, CancellationToken.None).ConfigureAwait(false);

            return serverRequestResult.Success == true ? serverRequestResult.Result : new AdminGetEra5DataResultDTO();
        }
    }

    public class AdminGetEra5DataRequestDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Year { get; set; }
    }

    public class AdminGetEra5DataResultDTO
    {
        /// <summary>
        /// Empty by default, so a failed request yields zero rows rather than null.
        /// </summary>
        public List<AdminEra5DataRowDTO> Rows { get; set; } = new List<AdminEra5DataRowDTO>();
    }

    /// <summary>
    /// One ERA5-Land reading in long format.
    /// </summary>
    public class AdminEra5DataRowDTO
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime Timestamp { get; set; }

        /// <summary>H3 cell index for this row.</summary>
        public string H3Index { get; set; } = "";

        public float T2m { get; set; }
        public float Sp { get; set; }
        public float U10 { get; set; }
        public float V10 { get; set; }
        public float D2m { get; set; }
        /// <summary>
        /// Era5Deaccumulator reads this as accumulated precipitation in metres, shifts its
        /// timestamp back one hour and multiplies it by 1000 to get millimetres.
        /// </summary>
        public float Tp { get; set; }
        public float Ssr { get; set; }
        public float Ssrd { get; set; }
        public float Strd { get; set; }
        public float Pev { get; set; }
        public float Sf { get; set; }
    }
}
