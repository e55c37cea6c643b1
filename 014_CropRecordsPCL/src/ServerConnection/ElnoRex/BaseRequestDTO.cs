/*
 * Base request type with one SqlOperation Action field, which callers set before sending a
 * request.
 */
using System;
using CropRecordsPCL.Enums;

namespace CropRecordsPCL.ServerConnection.ElnoRex
{
    public class BaseRequestDTO
    {
        public SqlOperation Action;
    }
}
