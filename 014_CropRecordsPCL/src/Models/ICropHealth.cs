/*
 * Declares a named crop-health entry with a SortOrder. It offers Delete, RowID and Save, but no
 * Load or Reload.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropHealth
    {
        System.Guid CropHealthID { get; set; }
        System.String CropHealthName { get; set; }
        System.Int64 SortOrder { get; set; }

        void Delete();
        System.Guid RowID();
        void Save();
    }
}
