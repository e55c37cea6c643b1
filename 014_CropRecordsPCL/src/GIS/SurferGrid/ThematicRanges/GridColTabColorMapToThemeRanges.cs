namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public static class GridColTabColorMapToThemeRanges
    {
        /// <summary>
        /// Splits the map into the given number of ranges, each taking the colour at its place along
        /// the table's 255 colours, stored as the decimal text of a WebSnap colour int. The limits
        /// are left for a bucket limits calculator to fill.
        /// </summary>
        public static GridThematicRange GetThematicRange(this GridColTabColorMap gridColTabColorMap, int numberOfRanges)
        {
            var colors = gridColTabColorMap.ToListOfSKColors();
            var gridThematicRange = new GridThematicRange();
            for (var i = 0; i < numberOfRanges; i++)
            {
                var color = colors[numberOfRanges == 1 ? 0 : i * 254 / (numberOfRanges - 1)];
                gridThematicRange.Ranges.Add(new ThemeRange
                {
                    ThemeColor = BitConverter.ToInt32(new byte[] { color.Red, color.Green, color.Blue, 0 }, 0).ToString()
                });
            }

            return gridThematicRange;
        }
    }
}
