/*
 * Holds one crop's line of the crop summary report as display strings: total acres and, for both
 * nitrogen and phosphate, the area at each of four levels from not qualified to advanced.
 */
namespace DalbeZo.Views.StewardshipReport
{
    public class CropSummaryReportRow_ViewModel : ViewModelBase
    {
        public string Crop { get; set; }
        public string TotalAcres { get; set; }
        public string NitrogenNotQualifiedArea { get; set; }
        public string NitrogenBasicArea { get; set; }
        public string NitrogenIntermediateArea { get; set; }
        public string NitrogenAdvancedArea { get; set; }
        public string PhosphateNotQualifiedArea { get; set; }
        public string PhosphateBasicArea { get; set; }
        public string PhosphateIntermediateArea { get; set; }
        public string PhosphateAdvancedArea { get; set; }
    }
}
