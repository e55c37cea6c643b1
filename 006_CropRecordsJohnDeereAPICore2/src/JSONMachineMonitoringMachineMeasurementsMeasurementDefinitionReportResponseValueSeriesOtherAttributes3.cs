/*
 * An empty target for an otherAttributes object; Newtonsoft drops whatever members that object
 * holds.
 */
namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValueSeriesOtherAttributes3
    {
    }
}
