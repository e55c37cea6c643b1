/*
 * Callback for a change of the swat-maps-made flag, with that season's status.
 */
namespace CropRecordsCore.FieldWorkOrder.Adapter;

public interface ISwatMapsAdapter_SwatMapsMade
{
    bool SwatMapsMadeChanged(SwatMapsAdapter_SwatMapStatusForSeason swatMapStatusForSeason, bool newValue);
}
