/*
 * Path of one resized note photo, stored by the loader with forward slashes.
 */
#nullable disable
namespace RenraTec.Reports
{
  public class FieldScoutingReportNoteFile
  {
    public string ImagePath { get; set; } = "";
  }
}
