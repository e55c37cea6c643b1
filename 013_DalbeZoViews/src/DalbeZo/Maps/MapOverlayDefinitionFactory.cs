/*
 * Builds MapOverlayDefinitions from KMZ files. It reads the first ground overlay's bounds and
 * writes its image bytes out as a PNG file that the definition points to. File access goes through
 * the injected ICRIO, and the image lands under the injected temp directory.
 */
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using System;
using System.Linq;

namespace DalbeZo.Maps
{
    [SRDISingleton]
    public class MapOverlayDefinitionFactory
    {
        private readonly ITempDirectoryPaths tempDirectoryPaths;
        private readonly ICRIO ifile;

        public MapOverlayDefinitionFactory(
            ITempDirectoryPaths tempDirectoryPaths,
            ICRIO crio)
        {
            this.tempDirectoryPaths = tempDirectoryPaths;
            ifile = crio;
        }


        public MapOverlayDefinition FromKMZ(
            string mapLayerName,
            FilePathApp kmzPath)
        {
            MapOverlayDefinition retval = new MapOverlayDefinition();

            retval.mapLayerName = mapLayerName;

            ICRFileInfo fileInfo = ifile.File.GetFileInfo(kmzPath);
            // A missing file or one without a .kmz extension (checked case-insensitively) returns
            // a definition with only the layer name set and zero bounds.
            if (fileInfo.Exists && fileInfo.Name.EndsWith(".kmz", StringComparison.OrdinalIgnoreCase))
            {
                CRKmz kmz = new CRKmz(kmzPath.ToString());
                // The exact-type comparison skips subclasses of CRGIS_GroundOverlay. Only the
                // first match is used, and a KMZ without one also yields just the layer name.
                var groundOverlays = kmz.Overlays.Where(t => t.GetType().Equals(typeof(CRGIS_GroundOverlay))).Select(t => t);
                ICRGIS_Overlay groundOverlay = groundOverlays.FirstOrDefault();
                if (groundOverlay != null)
                {
                    CRGIS_GroundOverlay newGroundOverlay = groundOverlay as CRGIS_GroundOverlay;

                    retval.maximumLatitude = newGroundOverlay.Latitude_North;
                    retval.minimumLatitude = newGroundOverlay.Latitude_South;
                    retval.maximumLongitude = newGroundOverlay.Longitude_East;
                    retval.minimumLongitude = newGroundOverlay.Longitude_West;

                    // Each call writes a fresh GUID-named PNG under MapOverlays in the temp
                    // directory, creating that folder on first use, so repeated loads do not
                    // overwrite each other.
                    FilePathApp tempDirectory = ifile.Path.Combine(tempDirectoryPaths.TempDirectory, new FilePathApp("MapOverlays"));
                    if (!ifile.Directory.Exists(tempDirectory))
                    {
                        ifile.Directory.CreateDirectory(tempDirectory);
                    }
                    FilePathApp filePath = ifile.Path.Combine(tempDirectory, new FilePathApp(System.Guid.NewGuid() + ".png"));
                    ifile.File.WriteAllBytes(filePath, newGroundOverlay.Overlay);

                    retval.filePath = filePath;
                }
            }

            return retval;
        }
    }
}
