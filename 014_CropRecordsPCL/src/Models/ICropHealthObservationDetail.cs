/*
 * Declares one crop-health detail row: a health name, distribution and severity strings, a
 * creation DateTime and a WeedObservationID link. Load and Reload return Boolean, while both
 * Delete overloads and Save return void.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropHealthObservationDetail
    {
        System.String CropHealthName { get; set; }
        System.Guid CropHealthObservationDetailID { get; set; }
        System.DateTime DateCreated { get; set; }
        System.String Distribution { get; set; }
        System.String Severity { get; set; }
        System.Guid WeedObservationID { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropHealthObservationDetailIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
