/*
 * Immutable request record that carries a single FieldId, which can be set only during object
 * initialization.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{
    public record GetUnprocessedMapCountRequestDTO
    {
        public Guid FieldId { get; init; }
    }
}
