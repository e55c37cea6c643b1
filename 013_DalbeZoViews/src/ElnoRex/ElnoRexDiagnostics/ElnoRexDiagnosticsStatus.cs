/*
 * Defines three lowercase string constants for diagnostics status: valid, invalid and missing.
 */
namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics;

public static class ElnoRexDiagnosticsStatus
{
    public const string Valid = "valid";
    public const string Invalid = "invalid";
    public const string Missing = "missing";
}
