namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges
{
    public enum ThematicRangeType
    {
        /// <summary>
        /// Manual means the limits are set by the user and not calculated.
        /// </summary>
        Manual,
        // Makes a range centered at the mean that equals plus or minus two standard deviations.
        TwoStdDev,
        // Ignores the highest and lowest 1% of the raster pixels when calculating the range.
        NinetyEightPercentStretch,
        EqualArea,
        EqualInterval,
        EqualIntervalADMS,
        KMeans,
    }
}
