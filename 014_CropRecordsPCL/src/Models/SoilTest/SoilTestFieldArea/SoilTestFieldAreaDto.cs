/*
 * Plain data carrier for one soil-test field area: its id, display name, sort position and
 * obsolete flag.
 */
using System;

namespace CropRecordsPCL.Models.SoilTest.SoilTestFieldArea
{
    public class SoilTestFieldAreaDto : ISoilTestFieldAreaProperties
    {
        public Guid SoilTestFieldAreaID { get; set; }
        public string FieldArea { get; set; } = string.Empty;
        public long SortOrder { get; set; }
        public bool Obsolete { get; set; }
    }
}
