/*
 * Attaches a file reference to a field history report through two Guid keys. Load, save and both
 * deletes return bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldHistoryReportFile
    {
        Guid FieldHistoryReportFileID { get; set; }
        Guid FieldHistoryReportID { get; set; }
        Guid FileReferenceID { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FieldHistoryReportFileIDToLoad);

        Guid RowID();

        bool Save();
    }
}
