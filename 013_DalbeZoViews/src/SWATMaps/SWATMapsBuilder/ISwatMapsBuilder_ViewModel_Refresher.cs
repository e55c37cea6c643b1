namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder;

/// <summary>
/// Implementers rebuild the bound work order rows for the current user.
/// </summary>
public interface ISwatMapsBuilder_ViewModel_Refresher
{
    /// <summary>
    /// gets filters, selects, and finally makes available for binding, that data which is appropriate to the current user
    /// </summary>
    void FilterWorkOrderRows();
}
