/*
 * Keeps a fixed table of five named growth stages, each paired with a one-minus-field-coverage
 * number, and hands them out by exact name. The table is built on the first lookup and reused
 * after that.
 */
namespace CropRecordsPCL.WaterModel
{
    public class CropGrowthStage
    {
        public string stage = string.Empty;
        public double value_oneMinusFieldCoverage = double.NaN; // if stage == "INVALID"

        public CropGrowthStage(
            string FieldStage,
            double oneMinusFieldCoverage)
        {
            value_oneMinusFieldCoverage = oneMinusFieldCoverage;
            stage = FieldStage;
        }
        public CropGrowthStage()
        {
            value_oneMinusFieldCoverage = double.NaN;
            stage = string.Empty;
        }
    }


    public static class CropGrowthStages_Loader
    {
        /// <summary>
        /// Null until the first call to GetCropGrowthStageByName, which fills it once from
        /// LoadCropGrowthStages.
        /// </summary>
        static List<CropGrowthStage>? _cropGrowthStages;

        public static CropGrowthStage GetCropGrowthStageByName(string stage)
        {
            if (_cropGrowthStages == null)
            {
                _cropGrowthStages = LoadCropGrowthStages();
            }
            // Names must match exactly, case included: "Mid Season Stage" yields the entry holding
            // 0.1, while "mid season stage" or any unlisted name yields null despite the !
            // operator.
            return _cropGrowthStages.FirstOrDefault(t => t.stage == stage)!;
        }

        static List<CropGrowthStage> LoadCropGrowthStages()
        {
            return
                new List<CropGrowthStage>
            {
                new
                  (
                  "INVALID",
                     double.NaN
                   ),
                new
                  (
                  "Initial Stage",
                     0.8
                   ),
                new
                  (
                  "Crop Development Stage",
                     0.55
                   ),
                new
                  (
                  "Mid Season Stage",
                    0.1
                   ),
                new
                  (
                  "Late Season Stage",
                    0.5
                   ),
            };

        }
    }
}
