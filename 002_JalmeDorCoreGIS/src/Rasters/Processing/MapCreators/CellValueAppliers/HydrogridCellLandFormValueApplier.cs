/*
 * Overlay applier for hydrogrid cells: it writes the overlay value into the cell's LandFormID and
 * returns that same cell with its other fields untouched.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.Hydrogrids;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.CellValueAppliers
{
    public class HydrogridCellLandFormValueApplier : ICellValueApplier<HydrogridCell>
    {
        public HydrogridCell ApplyToCell(HydrogridCell cellValue, uint overlayValue)
        {
            cellValue.LandFormID = new LandFormID(overlayValue);
            return cellValue;
        }
    }
}
