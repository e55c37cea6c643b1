/*
 * Holds the Guid links between a note, a file reference and a GPS location.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface INoteFileProperties
    {
        Guid NoteFileID { get; set; }
        Guid NoteID { get; set; }
        Guid FileReferenceID { get; set; }
        Guid GPSLocationID { get; set; }
    }
}
