/*
 * Declares a record that links a CompanyID to a StorageLocationID under its own
 * CompanyStorageLocationID key. It carries an Active flag and Guid-keyed Load, Save and Delete
 * calls that return Boolean.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICompanyStorageLocation
    {
        System.Boolean Active { get; set; }
        System.Guid CompanyID { get; set; }
        System.Guid CompanyStorageLocationID { get; set; }
        System.Guid StorageLocationID { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CompanyStorageLocationIDToLoad);
        System.Guid RowID();
        System.Boolean Save();

    }
}
