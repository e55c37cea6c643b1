/*
 * One entry in the notes section: the creation date text, the author's name, the body, and the
 * attached photo files. The photo list starts empty so attachments can be added to it directly.
 */
using System.Collections.Generic;

#nullable disable
namespace RenraTec.Reports
{
  public class FieldScoutingReportNote
  {
    public string DateCreated { get; set; } = "";

    public string CreatedBy { get; set; } = "";

    public string NoteText { get; set; } = "";

    public List<FieldScoutingReportNoteFile> FieldScoutingReportNoteFiles { get; set; } = new List<FieldScoutingReportNoteFile>();
  }
}
