/*
 * Bit flags for input formats and options, one bit per value, so several can be combined with
 * bitwise OR. None is zero and means no flag is set.
 */
using System;

namespace CropRecordsPCL.Helper
{
    [Flags]
    public enum InputValidationType
    {
        None = 0,
     EmptyString = 1 << 0,
        Int = 1 << 1,
        Double= 1 << 2,
        CommaSeparatedInts = 1 << 3,
        CommaSeparatedNumbers = 1 << 4,
        CommaSeparatedStrings = 1 << 5,
        AllowExtraSpaces = 1 << 6,
        CommaSeparatedLetterNumberPairs = 1 << 7
    }
}
