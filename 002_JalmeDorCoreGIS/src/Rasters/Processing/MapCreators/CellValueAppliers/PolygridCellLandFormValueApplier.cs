/*
 * Overlay applier for polygrid cells: it builds a new PolygridCell with the overlay value as its
 * LandFormID and copies the zone and watershed identifiers unchanged.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.Identifiers;
using JalmeDor.Core.GIS.Models.Polygrids;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.CellValueAppliers
{
    public class PolygridCellLandFormValueApplier : ICellValueApplier<PolygridCell>
    {
        public PolygridCell ApplyToCell(PolygridCell cellValue, uint overlayValue)
        {
            return new PolygridCell(cellValue.ZoneID, cellValue.WatershedID, new LandFormID(overlayValue));
        }
    }
}
