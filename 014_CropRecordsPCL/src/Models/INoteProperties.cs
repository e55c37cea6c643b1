/*
 * Plain settable data of a note: its text, category name, NoteType and creation date, plus the
 * Guids that tie it to a company, farm contact, GPS location and parent row.
 */
using CropRecordsPCL.Models;
using LandMapRLibrary;
using System;

namespace CropRecordsPCL.Models
{
    public interface INoteProperties
    {
        System.Guid CompanyID { get; set; }
        System.DateTime DateCreated { get; set; }
        System.Guid FarmContactID { get; set; }
        System.Guid GPSLocationID { get; set; }
        string NoteCategory { get; set; }
        Guid NoteID { get; set; }
        string NoteText { get; set; }
        NoteType NoteType { get; set; }
        System.Guid ParentRowID { get; set; }
    }
}
