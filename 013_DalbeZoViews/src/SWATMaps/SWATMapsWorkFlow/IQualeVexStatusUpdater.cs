/*
 * Single-method contract for pushing a status message string to its implementer.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

public interface IQualeVexStatusUpdater
{
    void UpdateStatusMessage(string statusMessage);
}
