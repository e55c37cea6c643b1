/*
 * Maps a SwatZoneGraphConfig onto the bar renderer's properties. Each zone value becomes a bar
 * titled with its 1-based position, coloured from the standard zone palette and paired with its CV
 * value. The axis maximum comes from one of three modes: automatic, rounded up with headroom for
 * CV; manual; or the raw largest value.
 */
using CropRecordsPCL.Reports.GraphGeneration.GenericBarGraphs;
using CropRecordsPCL.SwatMaps;
using CropRecordsPCL.TalreVans;
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.Reports.GraphGeneration.SwatZoneGraphs
{
    /// <summary>
    /// Builds zone bars from a SwatZoneGraphConfig for the ElnoRexBarGraph renderer; setup runs in
    /// the constructor, so the config must be complete beforehand.
    /// </summary>
    public class ElnoRexGraph : ElnoRexBarGraph
    {
        private readonly SwatZoneGraphConfig _swatZoneGraphConfig;

        public ElnoRexGraph(SwatZoneGraphConfig swatZoneGraphConfig)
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
                // index is 1-based, so colors.Length >= index means a palette entry exists; zones
                // beyond the palette are drawn in Aqua.
                var color = colors.Length >= index ? colors[index - 1] : SKColors.Aqua;
                var cvValue = 0.0;
                // CV values are matched to zones by position, and a zone without one gets 0.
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
            // Automatic mode wins if both flags are set. Example: values 43 and 57 with CVs 0.1
            // and 0.2 give a CV peak of 57 * 1.2 = 68.4. If the rounded maximum is 60, the peak
            // exceeds it, so 10 is added before DoubleHelper.Clamp is applied with 10 and 500.
            if (swatZoneGraphConfig.UseAutoMaxValue)
            {
                var maxDataValues = DoubleHelper.RoundUpToNearest10(dataValues.Max(t => t));
                var maxCVValues = FindMaxCVValue(dataValues, cvValues);

                if (maxCVValues > maxDataValues)
                {
                    maxDataValues += 10; //add 10 so that the error bars can fit.
                }

                return DoubleHelper.Clamp(maxDataValues, 10, 500);
            }

            // Manual mode is the only branch that does not call Max, so it is the only one that
            // tolerates an empty ZoneValues list.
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

            // When the two lists differ in length the check is skipped and 0 is returned, so no
            // headroom is added. Starting at 0 also means negative products never raise the
            // result.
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
}
