/*
 * Persistence for a field operation's fertilizer line. The data fields come from
 * IFieldOperationFertilizerProperties, and Load takes the line's own ID.
 */
using CropRecordsPCL.Models.Fertilizer.FieldOperationFertilizer;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationFertilizer : IFieldOperationFertilizerProperties
    {
        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FieldOperationFertilizerIDToLoad);

        Guid RowID();

        void Save();
    }
}
