/*
 * Describes a farm summary image record for one farm and crop year: its type, name, description, a
 * source-data hash and hash method, a linked file reference, image ticks and a report flag, plus
 * operations to load, reload, save and delete it and to set its file path.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage
{
    public interface IFarmSummaryImage
    {
        Guid FarmSummaryImageId { get; set; }
        Guid FarmId { get; set; }
        int CropYear { get; set; }
        string SummaryImageType { get; set; }
        string SummaryImageName { get; set; }
        string SourceDataHash { get; set; }
        string SourceDataHashMethod { get; set; }
        Guid SummaryImageFileReferenceId { get; set; }
        long ImageDateTicks { get; set; }
        bool ShowOnReport { get; set; }
        string Description { get; set; }
        IFileReference SummaryImageFileReference { get; set; }
        bool ExistsInDatabase { get; }
        Guid RowID();
        void Save();
        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid farmSummaryImageIdToLoad);
        bool Reload();
        bool SetFilePathAndSave(string filePath);
    }
}
