/*
 * Pairs one activity date with the number of images taken then.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexOperationDay
{
    public DateTime ActivityDate { get; set; }

    public int ImageCount { get; set; } = 0;
}
