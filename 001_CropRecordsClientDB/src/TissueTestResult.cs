/*
 * Holds extra tissue test analyte values that have no dedicated TissueTest property; the importers
 * serialize it into TissueTest.Result_JSON.
 */
namespace CropRecordsClientDB
{
    /// <summary>
    /// Each analyte has a value, a high, a low and an interpretation string. All start empty, so
    /// unset fields serialize as empty strings rather than null.
    /// </summary>
    public class TissueTestResult
    {
        public string NO3N_ppm { get; set; } = string.Empty;
        public string NO3N_ppm_High { get; set; } = string.Empty;
        public string NO3N_ppm_Low { get; set; } = string.Empty;
        public string NO3N_Interp { get; set; } = string.Empty;

        public string Mo_ppm { get; set; } = string.Empty;
        public string Mo_ppm_High { get; set; } = string.Empty;
        public string Mo_ppm_Low { get; set; } = string.Empty;
        public string Mo_Interp { get; set; } = string.Empty;

        public string Al_ppm { get; set; } = string.Empty;
        public string Al_ppm_High { get; set; } = string.Empty;
        public string Al_ppm_Low { get; set; } = string.Empty;
        public string Al_Interp { get; set; } = string.Empty;

        public string N1_ppm { get; set; } = string.Empty;
        public string N1_ppm_High { get; set; } = string.Empty;
        public string N1_ppm_Low { get; set; } = string.Empty;
        public string N1_Interp { get; set; } = string.Empty;
    }
}
