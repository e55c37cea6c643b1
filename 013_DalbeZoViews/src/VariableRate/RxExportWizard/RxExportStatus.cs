
/*
 * Outcome of an Rx export: success, partial success, failure, or a polygon limit warning.
 */
namespace DalbeZo.Views.VariableRate.RxExportWizard;

public enum RxExportStatus
{
    Success,
    PartialSuccess,
    Failed,
    PolygonLimitWarning
}
