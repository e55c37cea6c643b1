/*
 * Works out which UTM zone a farm's data should be placed in and whether incoming imagery or a
 * grid lies in a different zone. A zone of 0 on the farm means no zone is set. In that case the
 * zone is taken from the incoming data. Otherwise the farm's zone is kept and any mismatch only
 * raises the flag. The image-result overloads also return the converter they created, so callers
 * can reuse it for later conversions.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ElnoRex
{
    public class ElnoRexUtmHelper
    {
        /// <summary>
        /// Only the first image is converted, so images after it are never checked against the farm
        /// zone. For example, a farm with zone 0 and a first image in zone 55 gives (55, false). A
        /// farm in zone 54 with the same image gives (54, true).
        /// </summary>
        public static (LatLngUTMConverter utmConverter, int farmUtmZone, bool multipleUtmZonesFound)
        GetUtmDetails(IFarm farm, ServerSync_ElnoRex_GetImages_Result_V1 result)
        {
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();
            int farmUtmZone = farm.UtmZoneInt();
            bool multipleUtmZonesFound = false;

            // With no images, the farm zone is returned as it is (possibly 0) and the flag stays
            // false.
            if (result.ElnoRexImages.Count > 0)
            {
                ServerSync_ElnoRex_Image_Result_V1 elnoRexImage = result.ElnoRexImages[0];
                UTMPoint utm = utmConverter.convertLatLngToUtm(elnoRexImage.Latitude, elnoRexImage.Longitude);
                if (farmUtmZone == 0)
                {
                    farmUtmZone = utm.ZoneNumber;
                }
                else if (farmUtmZone != utm.ZoneNumber)
                {
                    multipleUtmZonesFound = true;
                }
            }

            return (utmConverter, farmUtmZone, multipleUtmZonesFound);
        }

        /// <summary>
        /// Same rule as the overload above, applied to a different result type whose images have
        /// the same element type.
        /// </summary>
        public static (LatLngUTMConverter utmConverter, int farmUtmZone, bool multipleUtmZonesFound)
        GetUtmDetails(IFarm farm, GetElnoRexImagesResultDTO result)
        {
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();
            int farmUtmZone = farm.UtmZoneInt();
            bool multipleUtmZonesFound = false;

            if (result.ElnoRexImages.Count > 0)
            {
                ServerSync_ElnoRex_Image_Result_V1 elnoRexImage = result.ElnoRexImages[0];
                UTMPoint utm = utmConverter.convertLatLngToUtm(elnoRexImage.Latitude, elnoRexImage.Longitude);
                if (farmUtmZone == 0)
                {
                    farmUtmZone = utm.ZoneNumber;
                }
                else if (farmUtmZone != utm.ZoneNumber)
                {
                    multipleUtmZonesFound = true;
                }
            }

            return (utmConverter, farmUtmZone, multipleUtmZonesFound);
        }


        /// <summary>
        /// Compares zone numbers only. The hemisphere is replaced from the grid's zone letter only
        /// when the farm zone is 0; otherwise the passed-in hemisphere is returned unchanged.
        /// </summary>
        public static (int farmUtmZone, bool farmIsNorthernHemisphere, bool multipleUtmZonesFound)
        GetUtmDetails(int farmUtmZone, bool farmIsNorthernHemisphere, int gridUtmZone, string gridUtmZoneLetter)
        {            
            if (farmUtmZone == 0)
            {
                farmUtmZone = gridUtmZone;
                farmIsNorthernHemisphere = LatLngUTMConverter.IsZoneLetterNorthernHemisphere(gridUtmZoneLetter);
            }
            else if (farmUtmZone != gridUtmZone)
            {
                // The farm's own zone is returned, not the grid's, so the caller keeps working in
                // the farm zone.
                return (farmUtmZone, farmIsNorthernHemisphere, true);
            }

            return (farmUtmZone, farmIsNorthernHemisphere, false);
        }

        /// <summary>
        /// Same first-image rule again, for results requested by dates.
        /// </summary>
        public static (LatLngUTMConverter utmConverter, int farmUtmZone, bool multipleUtmZonesFound)
        GetUtmDetails(IFarm farm, GetElnoRexImagesByDatesResultDTO result)
        {
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();
            int farmUtmZone = farm.UtmZoneInt();
            bool multipleUtmZonesFound = false;

            if (result.ElnoRexImages.Count > 0)
            {
                ServerSync_ElnoRex_Image_Result_V1 elnoRexImage = result.ElnoRexImages[0];
                UTMPoint utm = utmConverter.convertLatLngToUtm(elnoRexImage.Latitude, elnoRexImage.Longitude);
                if (farmUtmZone == 0)
                {
                    farmUtmZone = utm.ZoneNumber;
                }
                else if (farmUtmZone != utm.ZoneNumber)
                {
                    multipleUtmZonesFound = true;
                }
            }

            return (utmConverter, farmUtmZone, multipleUtmZonesFound);
        }


        /// <summary>
        /// Converts the south-west and north-east corners of the bitmap's bounds so that a field
        /// straddling a zone boundary is detected. Any hemisphere value other than "N" is treated
        /// as southern.
        /// </summary>
        public static (int farmUtmZone, bool farmIsNorthernHemisphere, bool multipleUtmZonesFound)
        GetUtmDetails(IFarm farm, GeoSKBitmap swatMap)
        {
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();
            UTMPoint fieldSouthWest = utmConverter.convertLatLngToUtm(swatMap.LatitudeSouth, swatMap.LongitudeWest);
            UTMPoint fieldNorthEast = utmConverter.convertLatLngToUtm(swatMap.LatitudeNorth, swatMap.LongitudeEast);
            return GetUtmDetails(farm.UtmZoneInt(), farm.GetUTMZoneNS() == "N", fieldSouthWest, fieldNorthEast);
        }

        /// <summary>
        /// When the farm zone is 0, the zone and hemisphere come from the south-west corner. For
        /// example, a south-west corner in zone 33 and a north-east corner in zone 34 give (33,
        /// hemisphere of that corner, true).
        /// </summary>
        private static (int farmUtmZone, bool farmIsNorthernHemisphere, bool multipleUtmZonesFound)
        GetUtmDetails(int farmUtmZone, bool farmIsNorthernHemisphere, UTMPoint fieldSouthWest, UTMPoint fieldNorthEast)
        {
            if (farmUtmZone == 0)
            {
                farmUtmZone = fieldSouthWest.ZoneNumber;
                farmIsNorthernHemisphere = fieldSouthWest.NorthernHemisphere;

                if (farmUtmZone != fieldNorthEast.ZoneNumber)
                {
                    return (farmUtmZone, farmIsNorthernHemisphere, true);
                }
            }
            else if (farmUtmZone != fieldSouthWest.ZoneNumber || farmUtmZone != fieldNorthEast.ZoneNumber)
            {
                return (farmUtmZone, farmIsNorthernHemisphere, true);
            }

            return (farmUtmZone, farmIsNorthernHemisphere, false);
        }
    }
}
