/*
 * Maps a free-form unit string to a new unit object and returns an Unknown unit for anything
 * unrecognized instead of throwing.
 */
using System;

namespace CropRecordsPCL.Calculations.Distances
{
    public static class DistanceUnitOfMeasureFactory
    {
        public static DistanceUnitOfMeasure GetDistanceUnitOfMeasure(string distanceUnitOfMeasure)
        {
            // Matching is case-insensitive through culture-sensitive ToLower; a null argument
            // throws NullReferenceException, and whitespace is not trimmed, so " m" counts as
            // unknown.
            switch (distanceUnitOfMeasure.ToLower())
            {
                case "m":
                case "meter":
                case "meters":
                    return new DistanceUnitOfMeasureMeter();

                case "cm":
                case "cms":
                case "centimeter":
                case "centimeters":
                    return new DistanceUnitOfMeasureCentimeter();

                case "mm":
                case "mms":
                case "millimeter":
                case "millimeters":
                    return new DistanceUnitOfMeasureMillimeter();

                case "ft":
                case "foot":
                case "feet":
                    return new DistanceUnitOfMeasureFeet();

                // No inch spellings are listed, so "in" or "inches" also land here.
                default:
                    return new DistanceUnitOfMeasureUnknown();
            }
        }
    }
}
