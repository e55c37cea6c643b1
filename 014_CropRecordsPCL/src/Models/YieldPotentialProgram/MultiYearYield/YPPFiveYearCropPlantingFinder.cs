/*
 * Collects the given planting plus the first planting on its field for each of the five preceding
 * crop years. Years with no plantings are skipped, so the list holds between one and six entries.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.MultiYearYield;
[SRDISingleton]
public class YPPFiveYearCropPlantingFinder
{
    public List<ICropPlanting> GetCropPlantingsForFiveYearsEndingWithThisCropPlanting(ICropPlanting cropPlanting)
    {
        var retval = new List<ICropPlanting>();
        IField field = cropPlanting.IField;

        retval.Add(cropPlanting);

        // For crop year Y this checks years Y-5 through Y-1 in ascending order.
        int firstYear = cropPlanting.CropYear - 5;
        int lastYear = cropPlanting.CropYear - 1;
        for (int i = firstYear; i <= lastYear; i++)
        {
            var cropPlantings = field.ICropPlantingsForYear(i);
            if(cropPlantings is null || cropPlantings.Count == 0)
            {
                continue;
            }
            // Only the first planting of a year is used when a field has several in that year.
            retval.Add(cropPlantings[0]);
        }

        return retval;
    }
}
