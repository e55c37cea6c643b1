/*
 * Maps a growth stage to one of the four stage heights stored on a CropType; for example, Potato
 * in "Late Season Stage" gives 0.6.
 */
using CropRecordsPCL.WaterModel;

namespace CropRecordsPCL.WaterModel
{
    public static class CropHeightAtGrowthStageCalculator
    {
        public static double CropHeightInMeters(
            this CropType cropType,
            CropGrowthStage g)
        {
            if (g.stage == "Initial Stage") return cropType.HeightInitialStage;
            if (g.stage == "Crop Development Stage") return cropType.HeightCropDevelopmentStage;
            if (g.stage == "Mid Season Stage") return cropType.HeightMidSeasonStage;
            if (g.stage == "Late Season Stage") return cropType.HeightLateSeasonStage;

            // The "INVALID" stage from the stage table also ends up here.
            throw new Exception("Unknown stage - " + g.stage);
        }
    }
}
