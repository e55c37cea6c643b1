/*
 * Bay map record for a field and crop planting. It holds three map files with captions, notes and
 * a completion flag, and each related record appears both as an ID and as an object.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IBayMap
    {
        Guid BayMapID { get; set; }
        bool Complete { get; set; }
        ICropPlanting ICropPlanting { get; set; }
        Guid CropPlantingID { get; set; }
        /// <summary>
        /// Creation time is an Int64 tick value, not a DateTime.
        /// </summary>
        Int64 DateCreatedTicks { get; set; }
        /// <summary>
        /// Unlike the other related objects, IFarmContact has only a getter, so the contact can be
        /// set here only through FarmContactID.
        /// </summary>
        IFarmContact IFarmContact { get; }
        Guid FarmContactID { get; set; }
        IField IField { get; set; }
        Guid FieldID { get; set; }
        Guid FileReferenceID1 { get; set; }
        IFileReference IFileReference1 { get; set; }
        Guid FileReferenceID2 { get; set; }
        IFileReference IFileReference2 { get; set; }
        Guid FileReferenceID3 { get; set; }
        IFileReference IFileReference3 { get; set; }
        string MapCaption1 { get; set; }
        string MapCaption2 { get; set; }
        string MapCaption3 { get; set; }
        string Notes { get; set; }
        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}
