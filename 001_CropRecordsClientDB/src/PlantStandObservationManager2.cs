using System;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Attaches the field and zone pictures of a plant stand observation.
    /// </summary>
    [CropRecordsPCL.SRDISingleton]
    public class PlantStandObservationManager2
    {
        readonly FileReference_Manager2 _fileReferenceManager2;

        public PlantStandObservationManager2(FileReference_Manager2 fileReferenceManager2)
        {
            _fileReferenceManager2 = fileReferenceManager2;
        }

        /// <summary>
        /// Stores the picture (shrunk into maximumWidth x maximumHeight when it is over
        /// maximumSizeInBytes), points the observation's field or zone picture at it and saves the
        /// observation. A picture that cannot be stored leaves the observation unchanged.
        /// </summary>
        public void SetZoneImage(PlantStandObservation plantStandObservation, PlantStandObserationImageType imageType, string filePath,
            long fileSizeInBytes, long maximumSizeInBytes, long maximumWidth, long maximumHeight)
        {
            FileReference fileReference = _fileReferenceManager2.CreateFromBitmapLimitSizeAndDimensions(plantStandObservation.DBInfo, filePath,
                fileSizeInBytes, maximumSizeInBytes, maximumWidth, maximumHeight);
            if (fileReference == null) return;
            switch (imageType)
            {
                case PlantStandObserationImageType.Field: plantStandObservation.FileReferenceIDField = fileReference.FileReferenceID; break;
                case PlantStandObserationImageType.Zone1_2: plantStandObservation.FileReferenceIDZone1 = fileReference.FileReferenceID; break;
                case PlantStandObserationImageType.Zone3_4: plantStandObservation.FileReferenceIDZone2 = fileReference.FileReferenceID; break;
                case PlantStandObserationImageType.Zone5_6: plantStandObservation.FileReferenceIDZone3 = fileReference.FileReferenceID; break;
                case PlantStandObserationImageType.Zone7_8: plantStandObservation.FileReferenceIDZone4 = fileReference.FileReferenceID; break;
                case PlantStandObserationImageType.Zone9_10: plantStandObservation.FileReferenceIDZone5 = fileReference.FileReferenceID; break;
            }
            plantStandObservation.Save();
        }
    }
}
