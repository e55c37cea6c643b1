namespace CropRecordsPCL.Helper
{
    public enum CRImageResizeMode
    {
        /// <summary>
        /// Normal comes first and is therefore the default resize mode.
        /// </summary>
        Normal,
        /// <summary>
        /// If an image is too Tall for the box, both sides are trimmed for both Width and Height. And if the image is too wide for the box, both sides are trimmed for both Width and Height.
        /// </summary>
        CenterZoomAndFill,
        /// <summary>
        /// Shrinks a large image to fit the box but leaves a smaller image at its own size.
        /// </summary>
        FitInBoxShrinkDontExpand,
        FitInBoxShrinkAndExpand,
        // Other names the report loaders give these modes.
        CutCenterOfPicture = CenterZoomAndFill,
        Crop = CenterZoomAndFill,
        FillOutside = CenterZoomAndFill,
        Uniform = FitInBoxShrinkAndExpand,
        Stretch = FitInBoxShrinkAndExpand,
        ScaleToExactDimensions = FitInBoxShrinkAndExpand,
        ScaleToExactAspectRatio = FitInBoxShrinkAndExpand,
        Cubic = Normal,
        DownScale2X = Normal
    }
}
