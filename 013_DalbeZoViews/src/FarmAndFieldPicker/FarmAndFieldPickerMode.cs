namespace DalbeZo.Views.FarmAndFieldPicker
{
    /// <summary>
    /// What the toolbar's farm and field picker offers for the screen shown.
    /// </summary>
    public enum FarmAndFieldPickerMode
    {
        None,
        Farm,
        FarmAndField,
        FarmAndCropPlanting
    }
}
