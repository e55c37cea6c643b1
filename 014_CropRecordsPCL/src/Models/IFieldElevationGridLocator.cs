using OneOf;
using OneOf.Types;
using System.Threading.Tasks;
namespace CropRecordsPCL.Models;

/// <summary>
/// Locates a field's elevation grid.
/// </summary>
public interface IFieldElevationGridLocator
{
    /// <summary>
    /// Returns NotFound instead of throwing when no grid file exists for the year.
    /// </summary>
    Task<OneOf<FilePathApp, NotFound>> FindYieldGrid(IField field, int cropYear);
}
