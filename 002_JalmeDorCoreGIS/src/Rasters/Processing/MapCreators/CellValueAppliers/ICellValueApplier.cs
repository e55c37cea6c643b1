/*
 * Declares combining an existing cell value with an unsigned overlay value to give the new cell
 * value.
 */
namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.CellValueAppliers;

public interface ICellValueApplier<T>
{
    T ApplyToCell(T cellValue, uint overlayValue);
}
