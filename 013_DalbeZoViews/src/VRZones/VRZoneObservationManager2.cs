namespace DalbeZo.Views.VRZones;

using System.IO;
using CropRecordsClientDB;
using CropRecordsPCL;

/// <summary>
/// Attaches a picture to one image slot of a VR zone observation. A file larger than maxBytes is
/// first shrunk to fit maxX by maxY (FileReference_Manager2, as the plant stand observations do);
/// the stored copy's reference is then set on the slot and the observation saved.
/// </summary>
[SRDISingleton]
public class VRZoneObservationManager2
{
    readonly FileReference_Manager2 _fileReferenceManager2;

    public VRZoneObservationManager2(FileReference_Manager2 fileReferenceManager2)
    {
        _fileReferenceManager2 = fileReferenceManager2;
    }

    public bool SetZoneImage(VRZoneObservation vrZoneObservation, VRZoneObserationImageType imageType, string fileName,
        long fileLength, long maxBytes, long maxX, long maxY)
    {
        if (!File.Exists(fileName))
            return false;

        var fileReference = _fileReferenceManager2.CreateFromBitmapLimitSizeAndDimensions(vrZoneObservation.DBInfo, fileName,
            fileLength, maxBytes, maxX, maxY);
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
