/*
 * Fills GenericBarGraph's inherited properties from a SwatZoneGraphConfig when constructed. The
 * text labels and size are copied, MaxValue is chosen from the config's max-value mode, and one
 * bar per zone value is appended to BarGraphData, titled 1, 2, 3 and so on by position.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Reports.GraphGeneration.GenericBarGraphs;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.TalreVans;
using SkiaSharp;

namespace CropRecordsPCL.Reports.GraphGeneration.SwatZoneGraphs;

/// <summary>
/// Same config mapping as ElnoRexGraph, feeding the GenericBarGraph renderer instead.
/// </summary>
public class SwatZoneGraph : GenericBarGraph
{
    private readonly SwatZoneGraphConfig _swatZoneGraphConfig;

    public SwatZoneGraph(SwatZoneGraphConfig swatZoneGraphConfig)
    {
        _swatZoneGraphConfig = swatZoneGraphConfig;
        Load();
    }

    private void Load()
    {
        Title = _swatZoneGraphConfig.HeaderText;
        ImageHeight = _swatZoneGraphConfig.Height;
        ImageWidth = _swatZoneGraphConfig.Width;
        HorizontalAxisLabel = _swatZoneGraphConfig.HorizontalAxisLabel;
        VerticalAxisLabel = _swatZoneGraphConfig.VerticalAxisLabel;
        MaxValue = getMaxValueOfData(_swatZoneGraphConfig, _swatZoneGraphConfig.ZoneValues, _swatZoneGraphConfig.ZoneCVValues);
        DataValueUnit = _swatZoneGraphConfig.ZoneValuesUnit;

        SKColor[] colors = TalreVanColors.Standard10ZoneSkColors();
        int index = 1;

        foreach (var dataValue in _swatZoneGraphConfig.ZoneValues)
        {
            // Palette colours are used in order for the first zones; once index passes
            // colors.Length, the bar falls back to Aqua.
            var color = colors.Length >= index ? colors[index-1] : SKColors.Aqua;
            var cvValue = 0.0;
            // A ZoneCVValues list shorter than ZoneValues leaves the remaining bars with a CV of
            // 0.
            if (index - 1 < _swatZoneGraphConfig.ZoneCVValues.Count)
            {
                cvValue = _swatZoneGraphConfig.ZoneCVValues[index - 1];
            }

            BarGraphData.Add(new GenericBarGraphData(index.ToString(), dataValue, cvValue, color));
            index++;
        }
    }

    private static double getMaxValueOfData(SwatZoneGraphConfig swatZoneGraphConfig, List<double> dataValues, List<double> cvValues)
    {
        // Checked before UseManualMaxValue, so automatic mode takes priority. An empty ZoneValues
        // list makes Max throw here and in the final fallback.
        if (swatZoneGraphConfig.UseAutoMaxValue)
        {
            var maxDataValues = DoubleHelper.RoundUpToNearest10(dataValues.Max(t => t));
            var maxCVValues = FindMaxCVValue(dataValues, cvValues);

            // Example: if the rounded maximum is 50 and a zone of 48 has a CV of 0.1, then 48 *
            // 1.1 = 52.8 exceeds 50, so the limit becomes 60 before clamping.
            if (maxCVValues > maxDataValues)
            {
                maxDataValues += 10; //add 10 so that the error bars can fit.
            }

            return DoubleHelper.Clamp(maxDataValues, 10, 500);
        }

        if (swatZoneGraphConfig.UseManualMaxValue)
        {
            return swatZoneGraphConfig.ManualMaxValue;
        }

        // Return the current max.
        return dataValues.Max(t => t);
    }

    private static double FindMaxCVValue(List<double> dataValues, List<double> cvValues)
    {

        double maxCVValue = 0;

        // The CV peak is only computed when every value has a CV; otherwise it stays 0 and never
        // triggers the extra 10.
        if (dataValues.Count == cvValues.Count)
        {
            for (int i = 0; i < dataValues.Count; i++)
            {
                double dataValue = dataValues[i];
                double cvValue = cvValues[i];
                double totalValue = dataValue * (1 + cvValue);
                if (totalValue > maxCVValue)
                {
                    maxCVValue = totalValue;
                }
            }
        }

        return maxCVValue;
    }
}
