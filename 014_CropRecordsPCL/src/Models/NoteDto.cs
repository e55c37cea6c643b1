/*
 * Plain data carrier implementing INoteProperties. NoteCategory and NoteText have no initialisers,
 * so they stay null until set.
 */
namespace CropRecordsPCL.Models;

public class NoteDto : INoteProperties
{
    public Guid CompanyID { get; set; }

    public DateTime DateCreated { get; set; }

    public Guid FarmContactID { get; set; }

    public Guid GPSLocationID { get; set; }

    public string NoteCategory { get; set; }

    public Guid NoteID { get; set; }

    public string NoteText { get; set; } 

    public NoteType NoteType { get; set; }

    public Guid ParentRowID { get; set; }
}
