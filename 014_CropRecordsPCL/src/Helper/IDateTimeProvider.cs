/*
 * Supplies the current UTC time through an interface method.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public interface IDateTimeProvider
    {
        DateTime UtcNow();
    }
}
