/*
 * Persistence for a field operation's blend line. The data fields come from
 * IFieldOperationBlendProperties, and Load takes the line's own ID.
 */
using CropRecordsPCL.Models.Fertilizer.FieldOperationBlend;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationBlend : IFieldOperationBlendProperties
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FieldOperationBlendIDToLoad);

        Guid RowID();

        void Save();
    }
}
