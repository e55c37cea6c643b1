/*
 * Export wizard pages numbered 1 to 4 from Form, so the enum's default value 0 names no page.
 */
namespace DalbeZo.Views.VariableRate.RxExportWizard;

public enum RxExportWizardPages
{
    Form = 1,
    InputRequired = 2,
    ExportProcessing = 3,
    ExportSummary = 4
}
