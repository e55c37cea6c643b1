/*
 * Turns a field's server-side weather history for one season into display rows. The connection
 * passed in at construction is kept and reused for every request, and the class is marked
 * SRDISingleton. GetNewWeatherDetails_V2 takes the coordinates and the preferred weather source
 * from the field's hydrology and awaits the server call. It then copies each returned record into
 * a new WeatherDetailsRow, in the order the server gave them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDISingleton]
    public class WeatherDetailsServerDataRetriever
    {
        private MELLAREXServerConnection eih;

        public WeatherDetailsServerDataRetriever(MELLAREXServerConnection serverConnection)
        {
            this.eih = serverConnection;
        }

        /// <summary>
        /// fieldHydrology must not be null, since its Lat, Lon and PrimaryWeatherDataSource are
        /// read before any check.
        /// </summary>
        public async Task<List<WeatherDetailsRow>> GetNewWeatherDetails_V2(Guid fieldID, IFieldHydrology fieldHydrology, DateTime farmingSeasonStart, DateTime farmingSeasonEnd)
        {
            var result = new List<WeatherDetailsRow>();
            
            var weatherInfo = await GetWeatherDetailsForFieldV2Request.GetWeatherDetailsForFieldV2(eih, fieldID, farmingSeasonStart, farmingSeasonEnd, fieldHydrology.Lat, fieldHydrology.Lon, fieldHydrology.PrimaryWeatherDataSource);
            // No response yields an empty list rather than null, so callers can always enumerate
            // the result.
            if (weatherInfo == null)
                return result;

            foreach (var wi in weatherInfo.Result.WeatherDetails)
            {
                // Several target properties drop the unit suffix that the source names carry:
                // humidity is in percent, temperatures in degrees Celsius, wind in km/h, solar
                // radiation in W/m² and precipitation in mm.
                var row = new WeatherDetailsRow()
                {
                    ObservationDT = wi.ObservationDT, 
                    Humidity = wi.Humidity__percentage,
                    HighTemp = wi.HighTemp__degC,
                    LowTemp = wi.LowTemp__degC,
                    Temp__degC = wi.Temp__degC,
                    Wind = wi.Wind__km_per_h,
                    SolarRadiation = wi.SolarRadiation__w_per_m2,
                    Precipitation = wi.Precipitation__mm,
                    SoilMoisture01__percentage = wi.SoilMoisture01__percentage, 
                    SoilMoisture02__percentage = wi.SoilMoisture02__percentage,
                    SoilMoisture03__percentage = wi.SoilMoisture03__percentage,
                    SoilMoisture04__percentage = wi.SoilMoisture04__percentage,
                    SoilMoisture05__percentage = wi.SoilMoisture05__percentage,
                    SoilMoisture06__percentage = wi.SoilMoisture06__percentage,
                    SoilMoisture07__percentage = wi.SoilMoisture07__percentage,
                    SoilMoisture08__percentage = wi.SoilMoisture08__percentage,
                    SoilMoisture09__percentage = wi.SoilMoisture09__percentage,
                    SoilMoisture10__percentage = wi.SoilMoisture10__percentage,
                    SoilMoisture11__percentage = wi.SoilMoisture11__percentage,
                    SoilMoisture12__percentage = wi.SoilMoisture12__percentage
                };
                result.Add(row);
            }

            return result;
        }
    }
}
