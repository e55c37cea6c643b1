/*
 * Turns a crop planting summary image into an image file path for a report. It returns
 * defaultImagePath when the image, its file reference or the database copy is absent. Otherwise it
 * writes a resized copy into the temp directory.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public static class YPPCropPlantingSummaryImageToReportPathManager
{
    public static string GetReportImagePath(this ICropPlantingSummaryImage? cropPlantingSummaryImage,
        string tempDirectoryPath,
        string defaultImagePath, int width, int height, int dpi = 96)

    {
        if (cropPlantingSummaryImage == null)
        {
            return defaultImagePath;
        }

        if (cropPlantingSummaryImage.SummaryImageFileReference == null)
        {
            return defaultImagePath;
        }

        if (cropPlantingSummaryImage.SummaryImageFileReference.ExistsInDatabase == false)
        {
            return defaultImagePath;
        }


        // Above 96 dpi the copy uses cubic resizing; at 96 or below it uses 2x downscaling. So the
        // default of 96 takes DownScale2X, and 150 takes Cubic.
        var isHighQuality = dpi > 96;
        var resizeMode = isHighQuality ? CRImageResizeMode.Cubic : CRImageResizeMode.DownScale2X;

        return
            cropPlantingSummaryImage.SummaryImageFileReference.CopyToTemporaryFileResized2(
                tempDirectoryPath,
                ReportsHelper.getFOPImageSize(width, height, dpi),
                resizeMode);
    }
}
