/*
 * Fetches the soil survey for a field's coordinates through the server connection. It returns null
 * without making a request when the field is null or when latitude and longitude are both 0.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.WaterModel;
using System.Threading.Tasks;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [SRDISingleton]
    public class CansisDataServerDataRetriever
    {
        MELLAREXServerConnection ehg;

        public CansisDataServerDataRetriever(MELLAREXServerConnection serverConnection)
        {
            ehg = serverConnection;
        }

        public async Task<GetSoilSurveyResultDTO> GetCansisDataFromServer(IFieldHydrology fieldHydrology)
        {
            if (fieldHydrology == null) { return null; }
            if (fieldHydrology.Lat == 0 && fieldHydrology.Lon == 0) { return null; }
            return await GetSoilSurveyRequest.GetSoilSurvey(ehg, fieldHydrology.Lat, fieldHydrology.Lon, 0).ConfigureAwait(false);
        }
    }
}
