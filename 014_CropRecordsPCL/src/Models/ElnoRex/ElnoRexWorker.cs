/*
 * Reports one worker's queue depth and throughput per minute.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexWorker
{
    public string Worker { get; set; } = null!;
    public int ItemsInQueue { get; set; }
    public int ItemsPerMinute { get; set; }
}
