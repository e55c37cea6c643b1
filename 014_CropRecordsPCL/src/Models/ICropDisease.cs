/*
 * Declares a named disease row under a CropID with an Obsolete flag. Load and both Delete
 * overloads return Boolean, while Save returns nothing.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropDisease
    {
        System.Guid CropDiseaseID { get; set; }
        System.Guid CropID { get; set; }
        System.String DiseaseName { get; set; }
        System.Boolean Obsolete { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropDiseaseIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
