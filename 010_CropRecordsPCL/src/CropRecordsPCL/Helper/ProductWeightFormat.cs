namespace CropRecordsPCL.Helper;

public static class ProductWeightFormat
{
    /// <summary>
    /// The product weight format of the reports (as VariableRateRxReportProductSummary shows it):
    /// fewer decimals as the value grows, 7.5 gives 7.500, 42 gives 42.00, 250 gives 250.0 and
    /// 1234.2 is rounded up to 1,235.
    /// </summary>
    public static string ToProductWeightFormattedString(this double value)
    {
        if (value < 10)
        {
            return value.ToString("F3");
        }
        if (value < 100)
        {
            return value.ToString("F2");
        }
        if (value < 1000)
        {
            return value.ToString("F1");
        }
        return Math.Ceiling(value).ToString("#,##0");
    }
}
