/*
 * Copies soil-test field area values between implementations of the shared properties interface
 * and reads the leading zone number from a zone-style name. ToDto builds a new DTO from any
 * source. FromDto overwrites an existing target.
 */
using System;

namespace CropRecordsPCL.Models.SoilTest.SoilTestFieldArea
{
    public static class SoilTestFieldAreaPropertiesExtensions
    {
        public static SoilTestFieldAreaDto ToDto(this ISoilTestFieldAreaProperties source)
        {
            return new SoilTestFieldAreaDto
            {
                SoilTestFieldAreaID = source.SoilTestFieldAreaID,
                FieldArea = source.FieldArea,
                Obsolete = source.Obsolete,
                SortOrder = source.SortOrder
            };
        }

        public static void FromDto(this ISoilTestFieldAreaProperties target, ISoilTestFieldAreaProperties source, bool includeId = false)
        {
            target.FieldArea = source.FieldArea;
            target.Obsolete = source.Obsolete;
            target.SortOrder = source.SortOrder;
            // The id is copied only on request, so updating a stored record from incoming values
            // keeps the target's own key by default.
            if (includeId)
            {
                target.SoilTestFieldAreaID = source.SoilTestFieldAreaID;
            }
        }

        /// <summary>
        /// Returns the first number after "zone". For example, "Zone 3,4" lowercases to "zone 3,4",
        /// drops the prefix to "3,4", splits into "3" and "4", and returns 3.
        /// </summary>
        public static int FirstZone(this ISoilTestFieldAreaProperties source)
        {
            var name = source.FieldArea.ToLower();
            // Names such as "Knoll" or a bare "zone" return -1 here.
            if (!name.StartsWith("zone") || name.Length < 5)
            {
                return -1;
            }

            var zones = name.Substring(4).Trim().Split(",");
            if (zones.Length < 1)
            {
                return -1;
            }

            int zone;
            if (int.TryParse(zones[0], out zone))
            {
                return zone;
            }

            // A first part that is not an integer, such as in "zone a,b", also gives -1.
            return -1;
        }
    }
}
