/*
 * Row that inserts itself through an ICommandWrapper, can be compared with other such rows, and
 * exposes its table name and ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IBaseRow_FastUpdate : IComparable<IBaseRow_FastUpdate>
    {
        void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand);
        string TableName { get; }
        Guid UniqueRowID { get; }
    }
}
