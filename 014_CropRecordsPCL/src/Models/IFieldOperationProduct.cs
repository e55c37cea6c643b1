/*
 * A product line on a field operation, with settable references to its work order product and
 * herbicide, plus load, reload, save and delete calls.
 */
using CropRecordsPCL.Models.Spraying.FieldOperationProduct;
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperationProduct : IFieldOperationProductProperties
    {
        IFieldWorkOrderProduct IFieldWorkOrderProduct { get; set; }
        IHerbicide IHerbicide { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FieldOperationProductIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
