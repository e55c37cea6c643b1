/*
 * Callback for a change of the borders-and-layers flag, carrying acre figures, a from-swat-maps
 * flag and the season's status.
 */
namespace CropRecordsCore.FieldWorkOrder.Adapter;

public interface ISwatMapsAdapter_SetBordersAndLayersMade
{
    bool SetBordersAndLayerMadeChanged(bool newValue, double previousAcres, double newAcres, double billableAcres, double demoAcres, bool updatingFromSwatMaps, SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason);
}
