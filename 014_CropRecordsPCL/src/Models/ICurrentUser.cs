/*
 * Exposes a single read-only IServiceProvider for resolving services.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ICurrentUser
    {
        IServiceProvider ServiceProvider { get; }
    }
}
