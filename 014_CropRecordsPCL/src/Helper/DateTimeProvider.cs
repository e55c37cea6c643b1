/*
 * Supplies the real current UTC time through IDateTimeProvider.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime UtcNow() { return DateTime.UtcNow; }
    }
}
