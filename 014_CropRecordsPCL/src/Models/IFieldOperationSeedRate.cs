/*
 * Persistence for a field operation's seed rate line. The data fields come from
 * IFieldOperationSeedRateProperties, and Load takes the line's own ID.
 */
using CropRecordsPCL.Models.Seed.FieldOperationSeedRate;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationSeedRate : IFieldOperationSeedRateProperties
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FieldOperationSeedRateIDToLoad);

        Guid RowID();

        void Save();
    }
}
