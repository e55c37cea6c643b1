using System.Collections.Generic;
using CropRecordsPCL.SwatMaps;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// The Swat Map zone colours as RGBA bytes, four a colour, indexed by zone: entry 0 is white
    /// (no zone), entries 1 to 10 are zones 1 to 10.
    /// </summary>
    public static class SwatColorMap
    {
        public static byte[] GetColorMapColors()
        {
            var bytes = new List<byte> { 255, 255, 255, 255 };
            foreach (var color in SwatMapColors.Standard10ZoneSkColors())
            {
                bytes.AddRange(new[] { color.Red, color.Green, color.Blue, color.Alpha });
            }

            return bytes.ToArray();
        }
    }
}
