namespace CropRecordsPCL.Helper.VariableRate
{
    /// <summary>
    /// One place a prescription export is written to: the path of its shapefile (.shp).
    /// </summary>
    public class MachineControllerExportPath
    {
        public string FilePath { get; set; }
    }
}
