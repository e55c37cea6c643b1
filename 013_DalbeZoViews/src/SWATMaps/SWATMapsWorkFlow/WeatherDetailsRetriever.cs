/*
 * Requests weather details for one field and date range from the server through
 * GetWeatherDetailsForFieldV2, after checking that the field's coordinates lie within valid
 * latitude and longitude bounds. GetWeatherDetails returns null both for out-of-range coordinates
 * and for an empty reply, so callers cannot tell those cases apart.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [CropRecordsPCL.SRDITransient]
    public class WeatherDetailsRetriever
    {
        public WeatherDetailsRetriever(ILogger<WeatherDetailsRetriever> logger, MELLAREXServerConnection serverConnection)
        {
            _logger = logger;
            _serverConnection = serverConnection;
        }

        private ILogger<WeatherDetailsRetriever> _logger;
        private MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Sends the field ID, the date range, the hydrology latitude and longitude and its primary
        /// weather data source, and returns only the Result part of the reply.
        /// </summary>
        public async Task<ServerSync_GetWeatherDetailsForField_Result_V2?> GetWeatherDetails(IField field, IFieldHydrology fieldHydrology, DateTime farmingSeasonStart, DateTime farmingSeasonEnd)
        {
            if (!LatLonIsAcceptable(fieldHydrology))
            {
                return null;
            }

            GetWeatherDetailsForFieldV2ResultDTO? clientReceive = await GetWeatherDetailsForFieldV2Request.GetWeatherDetailsForFieldV2(_serverConnection, field.FieldID, farmingSeasonStart, farmingSeasonEnd, fieldHydrology.Lat, fieldHydrology.Lon, fieldHydrology.PrimaryWeatherDataSource);
            if (clientReceive == null)
            {
                return null;
            }

            return clientReceive.Result;
        }

        private void LogDebugInformation(IField field, IFieldHydrology fieldHydrology, DateTime farmingSeasonStart, DateTime farmingSeasonEnd)
        {
            // Builds one debug line naming the declaring type and method, followed by each request
            // parameter.
            _logger.LogDebug(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": Getting weather details with parameters: FieldID: " + field.FieldID.ToString() + " Farming Season Start: " + farmingSeasonStart.ToString() + " Farming Season End: " + farmingSeasonEnd.ToString() + " Field Lat: " + fieldHydrology.Lat.ToString() + " Field Lon: " + fieldHydrology.Lon.ToString() + " PrimaryWeatherDataSource: " + fieldHydrology.PrimaryWeatherDataSource);            
        }

        /// <summary>
        /// Bounds are inclusive: latitude 90 and longitude -180 pass, latitude 91 fails. A NaN
        /// coordinate passes too, since every comparison with NaN is false.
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
