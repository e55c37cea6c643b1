/*
 * Declares a summary image tied to a planting and a field through Guid keys and read-only
 * navigation properties. It holds a type and name, a source hash with its method, a file
 * reference, an image time as ticks, a report flag and a description.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingSummaryImage
    {
        System.Guid CropPlantingSummaryImageID { get; set; }
        ICropPlanting ICropPlanting { get; }
        System.Guid CropPlantingID { get; set; }
        IField IField { get; }
        System.Guid FieldID { get; set; }
        System.String SummaryImageType { get; set; }
        System.String SummaryImageName { get; set; }
        /// <summary>
        /// The hash and the name of its hashing method are stored as two separate strings.
        /// </summary>
        System.String SourceDataHash { get; set; }
        System.String SourceDataHashMethod { get; set; }
        System.Guid SummaryImageFileReferenceID { get; set; }
        IFileReference SummaryImageFileReference { get; set; }
        /// <summary>
        /// ImageDateTicks is an Int64 tick count, not a DateTime.
        /// </summary>
        Int64 ImageDateTicks { get; set; }
        Boolean ShowOnReport { get; set; }
        String Description { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        Boolean Load(Guid cropPlantingSummaryImageIDToLoad);
        Boolean Reload();
        Guid RowID();
        void Save();
        /// <summary>
        /// Unlike the void Save, this call takes a file path and returns a Boolean.
        /// </summary>
        Boolean SetFilePathAndSave(string filePath);

        bool ExistsInDatabase { get; }
    }
}
