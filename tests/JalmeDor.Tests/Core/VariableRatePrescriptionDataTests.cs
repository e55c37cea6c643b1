/*
 * Checks that setting a prescription's type to seed and fertilizer replaces a stored imagery
 * legend with the standard 10-zone one.
 */
using CropRecordsPCL.Models;

namespace JalmeDor.Tests.Core;

public class VariableRatePrescriptionDataTests
{
    [Fact]
    public void ASeedAndFertilizerPrescription_DropsAStoredImageryLegend_ForTheStandardOne()
    {
        var data = new VariableRatePrescription_Data_V1 { LegendColors = VariableRateLegend_Data_V1.Load("Imagery 10 Zone").ToString() };

        data.UpdateDataFromPrescriptionType("VR Seed and Fertilizer");

        Assert.Equal("Standard 10 Zone", data.LegendColors);
    }
}
