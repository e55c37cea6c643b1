/*
 * Converts a DateTime to whole seconds since the Unix epoch, dropping fractions and ignoring its
 * Kind.
 */
using System;

namespace CropRecordsPCL.Helper.TimeHelper
{
    public class TimeHelper
    {
        public static long ToUnixTimeStamp(DateTime dateTime)
        {
            return (long)(dateTime.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
        }
    }
}
