/*
 * Accessors for a summary image's description, file reference id, path and name. It has setters
 * for the description, path and reference id, and the description and reference id setters return
 * a value. A separate method performs an explicit save.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage
{
    public interface ISummaryImageViewModel
    {
        string GetDescription();

        Guid GetSummaryImageFileReferenceId();

        string GetSummaryImagePath();

        string GetSummaryImageName();

        string SetDescription(string description);

        void SetSummaryImageFilePathAndSave(string filePath);

        Guid SetSummaryImageFileReferenceId(Guid summaryImageFileReferenceId);

        void SaveSummaryImage();
    }
}
