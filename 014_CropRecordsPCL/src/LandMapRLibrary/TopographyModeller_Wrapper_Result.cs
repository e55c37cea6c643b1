namespace CropRecordsPCL.LandMapRLibrary
{
    /// <summary>
    /// What a topography modeller wrapper's Run gave: success, the error, the paths of the tables
    /// written (empty for a table not written) and the modeller's own result.
    /// </summary>
    public class TopographyModeller_Wrapper_Result
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public string CondensedLSMFuzzyClassesPath { get; set; } = "";
        public string DemPath { get; set; } = "";
        public string FillPath { get; set; } = "";
        public string FormAllPath { get; set; } = "";
        public string IDemPath { get; set; } = "";
        public string IPitPath { get; set; } = "";
        public string LenPath { get; set; } = "";
        public string MoldPath { get; set; } = "";
        public string PitPath { get; set; } = "";
        public string PondPath { get; set; } = "";
        public string RelzAllPath { get; set; } = "";
        public string VoldPath { get; set; } = "";
        public global::LandMapRLibrary.LandMapRResult FullResults { get; set; }
    }
}
