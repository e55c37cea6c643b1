/*
 * A region within a field, with its data from IFieldRegionProperties. Both Delete overloads take a
 * sourceScreen Guid, while Save comes as a bool form and as a sourceScreen form.
 */
using CropRecordsPCL.Models.Field.FieldRegion;
using System;
using System.Data;

namespace CropRecordsPCL.Models
{
    public interface IFieldRegion : IFieldRegionProperties
    {
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid FieldRegionIDToLoad);

        void LoadFromDataRow(DataRow dr1);

        bool Reload();

        Guid RowID();

        bool Save();

        void Save(Guid sourceScreen);
    }
}
