/*
 * Overlay applier for QualeVexshedCell values: it stores the overlay value in the cell's
 * WatershedID and returns that cell with its other fields untouched.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.QualeVexshed;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.CellValueAppliers
{
    public class QualeVexshedCellValueApplier : ICellValueApplier<QualeVexshedCell>
    {
        public QualeVexshedCell ApplyToCell(QualeVexshedCell cellValue, uint overlayValue)
        {
            cellValue.WatershedID = new WatershedID(overlayValue);
            return cellValue;
        }
    }
}
