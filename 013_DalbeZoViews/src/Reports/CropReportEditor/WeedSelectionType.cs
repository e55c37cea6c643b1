namespace DalbeZo.Views.Reports.CropReportEditor
{
    /// <summary>
    /// Which weed group the weed picker fills: the annuals or the winter annuals and perennials.
    /// </summary>
    public enum WeedSelectionType
    {
        Annuals,
        WinterAnnualsPerennials
    }
}
