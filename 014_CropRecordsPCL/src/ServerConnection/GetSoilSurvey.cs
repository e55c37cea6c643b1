/*
 * Looks up soil survey polygons for a latitude, a longitude and a polygon ID by sending them in a
 * request DTO through SimpleServerRequest.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetSoilSurveyRequest
    {
        public static async Task<GetSoilSurveyResultDTO?> GetSoilSurvey(this MELLAREXServerConnection serverConnection, double latitude, double longitude, long polyID)
        {
            var result = await serverConnection.SimpleServerRequest<GetSoilSurveyRequestDTO, GetSoilSurveyResultDTO>(
                new GetSoilSurveyRequestDTO
                {
                    Latitude = latitude,
                    Longitude = longitude,
                    PolyID = polyID
                }).ConfigureAwait(false);

            // Only the outer request status is checked here; the reply's own Success and Errors
            // flags are passed back for the caller to inspect.
            if (result.Success == false) return null;
            return result.Result;
        }
    }

    public class GetSoilSurveyRequestDTO
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public long PolyID { get; set; }
    }

    public class GetSoilSurveyResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        /// <summary>
        /// Empty by default, so a newly built result holds an empty list rather than null.
        /// </summary>
        public List<SoilSurvey_Polygon_Obj_V1> Polygons { get; set; } = new();

        public long PolyID { get; set; }
    }
}
