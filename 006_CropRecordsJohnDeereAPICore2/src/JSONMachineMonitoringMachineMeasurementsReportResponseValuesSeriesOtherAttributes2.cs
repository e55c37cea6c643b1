/*
 * A memberless class, so any otherAttributes content bound here is discarded.
 */
namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMachineMonitoringMachineMeasurementsReportResponseValuesSeriesOtherAttributes2
    {
    }
}
