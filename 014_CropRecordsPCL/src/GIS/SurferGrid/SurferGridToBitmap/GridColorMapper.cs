/*
 * Turns one grid value into an SKColor, with one mapper per colouring scheme behind the common
 * IGridColorMapper interface so the bitmap converter can call any of them the same way. Two
 * mappers scale a value between the grid's low and high onto a colour table. One returns the
 * colour from ActualvsTargetYieldMapLegendColors. One looks the value up in a set of theme ranges
 * and converts that band's stored integer colour. The table mappers copy the grid's limits when
 * they are built, so later changes to the grid are not seen.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Helper;
using SkiaSharp;
using System;

namespace CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap
{
    public class GridColorMapper_GridColTab : IGridColorMapper
    {
        private readonly GridColTab _gridColTab;
        private readonly double _gridMinValue;
        private readonly double _gridMaxValue;

        public GridColorMapper_GridColTab(Grid grid, GridColTab gridColTab)
        {
            _gridColTab = gridColTab;
            _gridMinValue = grid.ValueLow;
            _gridMaxValue = grid.ValueHigh;
        }

        public SKColor GetSKColorForValue(double value)
        {
            try
            {
                // A flat grid would divide by zero in the scaling below, so opaque white is
                // returned instead.
                if (_gridMaxValue == _gridMinValue) return new SKColor(255, 255, 255, 255);
                int colorIndex = 0;
                // With exactly 256 colours the value is scaled linearly onto indexes 0 to 254; for
                // example low 10, high 20 and value 15 give 254 * 0.5 = 127. Any other table size
                // leaves the index at 0, so every value gets the first colour.
                if (_gridColTab.Colors.Count == 256)
                    colorIndex = Convert.ToInt32(Math.Round(254.0 * (value - _gridMinValue) / (_gridMaxValue - _gridMinValue)));
                return _gridColTab.Colors[colorIndex];
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

    public class GridColorMapper_GridColTab2 : IGridColorMapper
    {
        private readonly GridColTab _gridColTab;
        private readonly double _gridMinValue;
        private readonly double _gridMaxValue;

        public GridColorMapper_GridColTab2(Grid grid, GridColTab gridColTab)
        {
            _gridColTab = gridColTab;
            _gridMinValue = grid.ValueLow;
            _gridMaxValue = grid.ValueHigh;
        }

        /// <summary>
        /// Same mapping as the class above, without the try/catch wrapper.
        /// </summary>
        public SKColor GetSKColorForValue(double value)
        {
            if (_gridMaxValue == _gridMinValue) return new SKColor(255, 255, 255, 255);
            int colorIndex = 0;
            if (_gridColTab.Colors.Count == 256)
                colorIndex = Convert.ToInt32(Math.Round(254.0 * (value - _gridMinValue) / (_gridMaxValue - _gridMinValue)));
            return _gridColTab.Colors[colorIndex];
        }
    }

    public class GridColorMapper_TargetYieldAchieved : IGridColorMapper
    {
        public SKColor GetSKColorForValue(double value)
        {
            var result = ActualvsTargetYieldMapLegendColors.GetColor(value);
            return result;
        }
    }

    public class GridColorMapper_ThematicRange : IGridColorMapper
    {
        public readonly GridThematicRange GridThematicRange;

        public GridColorMapper_ThematicRange(GridThematicRange gridThematicRange)
        {
            GridThematicRange = gridThematicRange;
        }

        public SKColor GetSKColorForValue(double value)
        {
            // FindThemeRange returns null when no band holds the value, and such values are drawn
            // as white.
            ThemeRange themeRange = GridThematicRange.FindThemeRange(value);
            if (themeRange == null) return SKColors.White;
            // ThemeColor holds an integer as decimal text; if it does not parse, color stays 0 and
            // that is what gets converted.
            int.TryParse(themeRange.ThemeColor, out var color);
            return color.FromWebSnapColor();
        }
    }
}
