/*
 * Implements IDateTimeProvider with a fixed UTC time set in the constructor, so UtcNow always
 * returns that same value.
 */
using System;
namespace CropRecordsPCL.Helper
{
    public class DateTimeProviderForUnitTesting : IDateTimeProvider
    {
        private readonly DateTime _utcNow;

        public DateTimeProviderForUnitTesting(DateTime utcNow)
        {
            _utcNow = utcNow;
        }

        public DateTime UtcNow() { return _utcNow; }
    }
}
