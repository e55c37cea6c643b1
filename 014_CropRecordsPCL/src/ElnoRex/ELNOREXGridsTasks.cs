/*
 * Lists the automatic grid task kinds; UNKNOWN is the enum's default value.
 */
namespace CropRecordsPCL.ElnoRex;

public class ELNOREXGridsTasks
{
    public enum GenerateAutomaticELNOREXGridsTasks
    {
        UNKNOWN,
        GenerateELNOREXGrids,
        GenerateReportBeforePublishing,
        AnotherTask
    }
}
