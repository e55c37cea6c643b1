/*
 * Extension method telling whether a summary image row points at a stored file, meaning its file
 * reference id is not Guid.Empty.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages
{
    public static class FarmSummaryImageManager
    {
        public static bool SummaryImageIsAttached(this FarmSummaryImage farmSummaryImage)
        {
            return farmSummaryImage.SummaryImageFileReferenceId != Guid.Empty;
        }

    }
}
