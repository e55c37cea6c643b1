/*
 * Priority values step by 1000 around Normal at zero, so numeric order runs from VeryLow to
 * VeryHigh.
 */
namespace CropRecordsClientDB
{
    public enum FieldWorkOrderPriorityType
    {
        Normal = 0,
        High = 1000,
        VeryHigh = 2000,
        Low = -1000,
        VeryLow = -2000
    }
    public enum FieldWorkOrderWindowType
    {
        Unknown = 0,
        Ready = 1,
        BeforeEndDate = 2,
        AfterStartDate = 3,
        DateRange = 4
    }
}
