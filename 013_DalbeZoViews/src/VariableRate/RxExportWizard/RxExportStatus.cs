using DalbeZo.Views.VariableRate.RxExportWizard.Models;

namespace DalbeZo.Views.VariableRate.RxExportWizard;

public enum RxExportStatus
{
    Success,
    PartialSuccess,
    Failed
}
