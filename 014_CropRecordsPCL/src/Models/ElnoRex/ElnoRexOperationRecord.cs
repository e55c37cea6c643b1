/*
 * Tracks one processing request for a named source, farm and field on an operation date. Unset ids
 * default to Guid.Empty and dates to DateTime.MinValue, and progress is ImagesProcessed out of
 * TotalImages.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexOperationRecord
{
    public string ElnoRexName { get; set; } = "";

    public Guid FarmId { get; set; } = Guid.Empty;

    public Guid FieldId { get; set; } = Guid.Empty;

    public DateTime OperationDate { get; set; } = DateTime.MinValue;

    public DateTime RequestDate { get; set; } = DateTime.MinValue;

    public int TotalImages { get; set; }

    public int ImagesProcessed { get; set; }

    public bool Errors { get; set; } = false;
}
