/*
 * Declares a named crop group keyed by CropGroupID. It has a Guid-keyed Load, two Boolean Delete
 * overloads and a void Save.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropGroup
    {
        System.Guid CropGroupID { get; set; }
        System.String CropGroupName { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropGroupIDToLoad);
        System.Guid RowID();
        void Save();

    }
}
