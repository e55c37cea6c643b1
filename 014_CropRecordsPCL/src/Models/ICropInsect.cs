/*
 * Declares a named insect row under a CropID with an Obsolete flag. Load, Reload and both Delete
 * overloads return Boolean, while Save returns nothing.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropInsect
    {
        System.Guid CropID { get; set; }
        System.Guid CropInsectID { get; set; }
        System.String InsectName { get; set; }
        System.Boolean Obsolete { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropInsectIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
