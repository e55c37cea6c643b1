namespace DalbeZo.Views.VRZones;

using System;
using System.IO;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports;

/// <summary>
/// Attaches a picture to one image slot of a VR zone observation. A file larger than maxBytes is
/// first shrunk to fit maxX by maxY; the stored copy's reference is then set on the slot and the
/// observation saved.
/// </summary>
[SRDISingleton]
public class VRZoneObservationManager2
{
    public bool SetZoneImage(VRZoneObservation vrZoneObservation, VRZoneObserationImageType imageType, string fileName,
        long fileLength, long maxBytes, long maxX, long maxY)
    {
        if (!File.Exists(fileName))
            return false;

        var sourcePath = fileName;
        if (fileLength > maxBytes)
        {
            var tempdir = vrZoneObservation.DBInfo.TempDirectoryDaily;
            if (!Directory.Exists(tempdir)) { Directory.CreateDirectory(tempdir); }
            var resized = Bitmap_Helper.CopyToTemporaryFileResized2_SkiaSharp(fileName,
                Path.Combine(tempdir, Guid.NewGuid() + ".jpg"),
                new CRSizeLong { Width = maxX, Height = maxY }, CRImageResizeMode.FitInBoxShrinkDontExpand);
            if (!string.IsNullOrEmpty(resized))
                sourcePath = resized;
        }

        var fileReference = FileReference_Manager.CreateFromFile(vrZoneObservation.DBInfo, sourcePath);
        if (fileReference == null || !fileReference.ExistsInDatabase)
            return false;

        switch (imageType)
        {
            case VRZoneObserationImageType.Field: vrZoneObservation.FileReferenceIDField = fileReference.FileReferenceID; break;
            case VRZoneObserationImageType.Zone1_2: vrZoneObservation.FileReferenceIDZone1 = fileReference.FileReferenceID; break;
            case VRZoneObserationImageType.Zone3_4: vrZoneObservation.FileReferenceIDZone2 = fileReference.FileReferenceID; break;
            case VRZoneObserationImageType.Zone5_6: vrZoneObservation.FileReferenceIDZone3 = fileReference.FileReferenceID; break;
            case VRZoneObserationImageType.Zone7_8: vrZoneObservation.FileReferenceIDZone4 = fileReference.FileReferenceID; break;
            case VRZoneObserationImageType.Zone9_10: vrZoneObservation.FileReferenceIDZone5 = fileReference.FileReferenceID; break;
        }
        vrZoneObservation.Save();
        return true;
    }
}
