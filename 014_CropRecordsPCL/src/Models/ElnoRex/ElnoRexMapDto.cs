/*
 * A mutable map data object implementing IElnoRexMap.
 */
namespace CropRecordsPCL.Models.ElnoRex;

public class ElnoRexMapDto : IElnoRexMap
{
    public Guid ElnoRexMapID { get; set; }
    public bool Merged { get; set; }
    public Guid FieldID { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime UpdatedDate { get; set; }
    public DateTime ActivityDateStart { get; set; }
    public DateTime ActivityDateEnd { get; set; }
    public bool Processed { get; set; }
    public bool MapsGenerated { get; set; }
    /// <summary>
    /// Defaults to an empty string, so it is not null unless a caller assigns null.
    /// </summary>
    public string Statistics { get; set; } = string.Empty;
}
