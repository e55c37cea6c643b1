/// <summary>
/// The machine the grids are processed on: processor counts, memory and program version.
/// </summary>
public class ProcessorInformation
{
    public int NumLogicalProcessors { get; set; }
    public int NumCores { get; set; }
    public int NumPhysicalProcessors { get; set; }
    public int InstalledGBMemory { get; set; }
    public string AssemblyVersion { get; set; }
}
