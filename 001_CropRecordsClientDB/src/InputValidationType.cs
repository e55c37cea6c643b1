/*
 * Flags for input checks, each a distinct bit so they combine; for example, Int | AllowExtraSpaces
 * is 0x42.
 */
using CropRecordsClientDB;
using System;

namespace CropRecordsClientDB
{
    [Flags]
    public enum InputValidationType
    {
        None = 0x0,
        EmptyString = 0x1,
        Int = 0x2,
        Double = 0x4,
        CommaSeparatedInts = 0x8,
        CommaSeparatedNumbers = 0x10,
        CommaSeparatedStrings = 0x20,
        AllowExtraSpaces = 0x40,
        CommaSeparatedLetterNumberPairs = 0x80
    }
}
