
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.AnnualBenchmarkYield
{
    /// <summary>
    /// This is a class to store the calculated bench mark yield for each year.
    /// </summary>
    public class AnnualBenchmarkYieldDto
    {
        /// <summary>
        /// Yield is nullable so a year with no calculated benchmark can still be listed, with a
        /// null yield instead of zero.
        /// </summary>
        public AnnualBenchmarkYieldDto(string cropGroup, int year, double? yield)
        {
            CropGroup = cropGroup;
            Year = year;
            Yield = yield;
        }
        public string CropGroup { get; set; }
        public int Year { get; set; }
        public double? Yield { get; set; }
    }
}
