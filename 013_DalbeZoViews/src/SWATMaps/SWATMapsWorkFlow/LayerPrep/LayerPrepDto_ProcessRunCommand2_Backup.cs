/*
 * Declares an empty class that has no members or behaviour.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep;

public class LayerPrepDto_ProcessRunCommand2_Backup
{
}
