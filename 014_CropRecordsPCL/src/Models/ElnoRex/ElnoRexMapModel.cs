/*
 * A mutable map summary whose Statistics, unlike ElnoRexMapDto's, has no initializer and so starts
 * as null.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexMapModel
{
    public Guid ElnoRexMapId { get; set; }
    public DateTime ActivityStartDate { get; set; }
    public DateTime ActivityEndDate { get; set; }
    public bool Processed { get; set; }
    public string Statistics { get; set; }
}
