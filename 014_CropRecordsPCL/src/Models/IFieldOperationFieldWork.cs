/*
 * Persistence for a field operation's field work line. The data fields come from
 * IFieldOperationFieldWorkProperties, and Load takes the line's own ID.
 */
using CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationFieldWork : IFieldOperationFieldWorkProperties
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FieldOperationFieldWorkIDToLoad);

        Guid RowID();

        void Save();
    }
}
