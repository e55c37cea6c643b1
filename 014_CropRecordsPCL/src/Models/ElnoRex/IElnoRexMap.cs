/*
 * A fully read-write map record linked to a field, with created and updated dates, an activity
 * start and end span, merge, processing and map-generation flags, and a Statistics string.
 */
using System;

namespace CropRecordsPCL.Models.ElnoRex
{
    public interface IElnoRexMap
    {
        Guid ElnoRexMapID { get; set; }
        bool Merged { get; set; }
        Guid FieldID { get; set; }
        DateTime CreatedDate { get; set; }
        DateTime UpdatedDate { get; set; }
        DateTime ActivityDateStart { get; set; }
        DateTime ActivityDateEnd { get; set; }
        bool Processed { get; set; }
        bool MapsGenerated { get; set; }
        string Statistics { get; set; }
    }
}
