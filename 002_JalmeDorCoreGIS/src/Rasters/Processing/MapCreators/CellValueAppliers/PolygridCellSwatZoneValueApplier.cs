/*
 * Overlay applier for polygrid cells: it builds a new PolygridCell with the overlay value as its
 * ZoneID and copies the watershed and land-form identifiers unchanged.
 */
using JalmeDor.Core.GIS.Contracts;
using JalmeDor.Core.GIS.Models.Identifiers;
using JalmeDor.Core.GIS.Models.Polygrids;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators.CellValueAppliers
{
    public class PolygridCellSwatZoneValueApplier : ICellValueApplier<PolygridCell>
    {
        public PolygridCell ApplyToCell(PolygridCell cellValue, uint overlayValue)
        {
            return new PolygridCell( new ZoneID(overlayValue), cellValue.WatershedID, cellValue.LandFormID);
        }
    }
}
