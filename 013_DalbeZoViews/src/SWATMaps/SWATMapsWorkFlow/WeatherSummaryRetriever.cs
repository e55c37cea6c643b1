/*
 * Requests a weather summary for one field and date range from the server, after the same
 * coordinate bounds check used for weather details. GetWeatherSummary returns null for
 * out-of-range coordinates or an empty reply.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using System;
using System.Threading.Tasks;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [CropRecordsPCL.SRDITransient]
    public class WeatherSummaryRetriever
    {
        public WeatherSummaryRetriever(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Sends field ID, date range, coordinates and primary weather data source, returning only
        /// the reply's Result.
        /// </summary>
        public async Task<ServerSync_GetWeatherSummaryForField_Result?> GetWeatherSummary(IField field, IFieldHydrology fieldHydrology, DateTime farmingSeasonStart, DateTime farmingSeasonEnd)
        {
            if (!LatLonIsAcceptable(fieldHydrology))
            {
                return null;
            }

            GetWeatherSummaryForFieldResultDTO? clientReceive = await GetWeatherSummaryForFieldRequest.GetWeatherSummaryForField(_serverConnection, field.FieldID, farmingSeasonStart, farmingSeasonEnd, fieldHydrology.Lat, fieldHydrology.Lon, fieldHydrology.PrimaryWeatherDataSource);
            if (clientReceive == null)
            {
                return null;
            }

            return clientReceive.Result;
        }

        /// <summary>
        /// Inclusive bounds: latitude -90 and longitude 180 pass.
        /// </summary>
        private bool LatLonIsAcceptable(IFieldHydrology fieldHydrology)
        {
            if (fieldHydrology.Lat > 90 || fieldHydrology.Lat < -90)
            {
                return false;
            }

            if (fieldHydrology.Lon > 180 || fieldHydrology.Lon < -180)
            {
                return false;
            }

            return true;
        }
    }
}
