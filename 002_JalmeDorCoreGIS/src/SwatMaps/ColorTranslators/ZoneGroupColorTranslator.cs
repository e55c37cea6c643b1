/*
 * Recolours zone pixels by group: the red channel becomes the 1-based position of the zone's
 * group, and pixels of zone 0 become fully transparent.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using JalmeDor.Core.GIS.KML;

namespace JalmeDor.Core.GIS.SwatMaps.ColorTranslators
{

    public class ZoneGroupColorTranslator : IColorTranslator
    {
        /// <summary>
        /// Indexed by zone ID, so an ID above 10 throws IndexOutOfRangeException. A value of 0
        /// means the zone is in no group, and a zone listed in two groups keeps the later one.
        /// </summary>
        private readonly byte[] zoneIDToZoneGroupID = new byte[11];

        public ZoneGroupColorTranslator(List<SwatZoneGroup> swatZoneGroups)
        {
            for (int i = 0; i < swatZoneGroups.Count; i++)
            {
                SwatZoneGroup swatZoneGroup = swatZoneGroups[i];

                foreach (int zoneID in swatZoneGroup.ZoneIDs)
                {
                    zoneIDToZoneGroupID[zoneID] = (byte)(i + 1);
                }
            }
        }

        public SKColor TranslateColor(SKColor pixel)
        {
            int zoneID = SWAT.GetSWATZoneFromColor(pixel);

            SKColor newColor = new SKColor(0, 0, 0,  0);

            if (zoneID != 0)
            {
                byte zoneGroupID = zoneIDToZoneGroupID[zoneID];
                newColor = new SKColor(zoneGroupID, 0, 0);
            }

            return newColor;
        }
    }
}
