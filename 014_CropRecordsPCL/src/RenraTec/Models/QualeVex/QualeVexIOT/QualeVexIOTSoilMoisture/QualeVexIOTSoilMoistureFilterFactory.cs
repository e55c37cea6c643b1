/*
 * Picks the soil moisture filter for a field. The chosen filter processes and changes the given
 * items in its constructor, so its Result is ready on return.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

public class QualeVexIOTSoilMoistureFilterFactory
{
    private readonly Guid _dalnenorEastPivotFieldId =
        new("ff70729c-3baf-4e5c-873e-e0592a3fa872");

    public IQualeVexIOTSoilMoistureFilter Get(Guid fieldId, List<QualeVexIOTSoilDto> items)
    {
        // Only this one field id gets the spike filter with default settings; every other id falls
        // through to the high frequency filter.
        if (fieldId == _dalnenorEastPivotFieldId)
        {
            // Only filter the east pivot field with the spike filter
            return new QualeVexIOTSoilMoistureSpikeFilter(
                QualeVexIOTSoilMoistureSpikeFilterConfig.Default(),
                items);
        }

        // Default QualeVex high frequency filter
        return new QualeVexIOTSoilMoistureHighFrequencyFilter(
            QualeVexIOTSoilMoistureHighFrequencyFilterConfig.Default(),
            items);
    }
}
