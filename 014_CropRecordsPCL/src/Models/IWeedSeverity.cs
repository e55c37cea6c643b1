/*
 * Declares a weed severity lookup row with an Obsolete flag and SortOrder; here Delete and Save
 * return bool rather than nothing.
 */
using System;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models
{
    public interface IWeedSeverity
    {
        bool Obsolete { get; set; }
        string Severity { get; set; }
        long SortOrder { get; set; }
        Guid WeedSeverityID { get; set; }
        bool Delete();
        bool Delete(Boolean AddRevision);
        bool Load(Guid WeedSeverityIDToLoad);
        Guid RowID();
        bool Save();
    };
}
