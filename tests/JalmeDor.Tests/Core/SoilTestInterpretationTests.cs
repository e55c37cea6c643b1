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
}
