/*
 * Checks how soil test values are graded into interpretation categories. The boron model maps a
 * value straight to a category, and each band's upper boundary belongs to that band. The general
 * model takes the nutrient and a crop name and picks the zinc table and colour bands for that
 * crop.
 */
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.SoilTestInterpretation;

namespace JalmeDor.Tests.Core;

public class SoilTestInterpretationTests
{
    [Fact]
    public void BoronResultIsGradedIntoItsCategory()
    {
        var model = new SoilTestInterpretationModelForNutrientBBeldavio();

        Assert.Equal(SoilTestInterpretationCategory.Medium, model.GetSoilTestInterpretationCategory(0.9));
    }

    /// <summary>
    /// Each value sits at a band's upper edge or just past it: 0.6 and 2.0 stay in Low and High,
    /// while 0.61 and 2.01 move up to the next band.
    /// </summary>
    [Theory]
    [InlineData(0.3, SoilTestInterpretationCategory.VeryLow)]
    [InlineData(0.6, SoilTestInterpretationCategory.Low)]
    [InlineData(0.61, SoilTestInterpretationCategory.Medium)]
    [InlineData(2.0, SoilTestInterpretationCategory.High)]
    [InlineData(2.01, SoilTestInterpretationCategory.VeryHigh)]
    public void BoundaryValuesFallIntoTheLowerCategory(double value, SoilTestInterpretationCategory expected)
    {
        var model = new SoilTestInterpretationModelForNutrientBBeldavio();

        Assert.Equal(expected, model.GetSoilTestInterpretationCategory(value));
    }

    [Fact]
    public void CornZincGetsTheCornAndDryBeansTableAndBands_OtherCropsTheGeneralOnes()
    {
        var model = new SoilTestInterpretationModelBeldavio();
        var zinc = new Nutrient_Zn();

        // At 0.7, corn grades Low and wheat Medium, so the corn table's Low band reaches above 0.7
        // and the general table's does not.
        Assert.Equal(SoilTestInterpretationCategory.Low, model.GetSoilTestInterpretationCategory(zinc, 0.7, "Grain Corn"));
        Assert.Equal(SoilTestInterpretationCategory.Medium, model.GetSoilTestInterpretationCategory(zinc, 0.7, "Wheat"));
        // The second colour band ends at 1 for corn and dry beans, at 0.5 in the general bands.
        Assert.Equal(1, model.GetSoilTestInterpretationGridThematicRange(zinc, "Dry Beans").Ranges[1].RangeStats.MaximumValue);
        Assert.Equal(0.5, model.GetSoilTestInterpretationGridThematicRange(zinc, "Wheat").Ranges[1].RangeStats.MaximumValue);
    }
}
