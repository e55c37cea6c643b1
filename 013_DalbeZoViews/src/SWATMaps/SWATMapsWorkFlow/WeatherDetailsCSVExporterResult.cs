/*
 * Outcome of a weather details CSV export: success, file not accessible, or other error.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

public enum WeatherDetailsCSVExporterResult
{
    Success,
    CantAccessFile,
    Error
}
