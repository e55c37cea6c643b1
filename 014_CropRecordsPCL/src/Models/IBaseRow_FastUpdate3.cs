/*
 * Same shape as IBaseRow_FastUpdate, but it inserts through FastInsert3 with a CreateParameters
 * flag and compares against IBaseRow_FastUpdate3.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IBaseRow_FastUpdate3 : IComparable<IBaseRow_FastUpdate3>
    {
        void FastInsert3(ICommandWrapper commandWrapper, bool CreateParameters);
        string TableName { get; }
        Guid UniqueRowID { get; }
    }
}
