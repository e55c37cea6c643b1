/*
 * Carries one error or warning from a hydrology map run: its severity type and a message that is
 * fixed at construction.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyMaps_Error
    {
        public string Message { get; }
        public HydrologyMaps_Error_Type ErrorType;

        public HydrologyMaps_Error(HydrologyMaps_Error_Type errorType, string message)
        {
            ErrorType = errorType;
            Message = message;
        }
    }
}
