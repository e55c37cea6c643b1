/*
 * Declares one disease detail row: a disease name, distribution and severity strings, a creation
 * DateTime and a WeedObservationID link. Load and Reload return Boolean, while Delete and Save
 * return void.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IDiseaseObservationDetail
    {
        System.DateTime DateCreated { get; set; }
        System.String DiseaseName { get; set; }
        System.Guid DiseaseObservationDetailID { get; set; }
        System.String Distribution { get; set; }
        System.String Severity { get; set; }
        System.Guid WeedObservationID { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid DiseaseObservationDetailIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
