/*
 * Immutable request record that carries a single FieldId, which can be set only during
 * initialization.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{public record GetElnoRexUnprocessedRequestsRequestDTO
    {
        public Guid FieldId { get; init; }
    }
}
