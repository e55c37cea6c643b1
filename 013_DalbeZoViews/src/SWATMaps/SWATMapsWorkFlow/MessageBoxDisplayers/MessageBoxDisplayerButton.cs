/*
 * Button sets whose numeric values (0, 1, 3, 4) match WPF's MessageBoxButton, so a cast between
 * the two keeps the same buttons.
 */
namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.MessageBoxDisplayers;

public enum MessageBoxDisplayerButton
{
    OK,
    OKCancel,
    YesNoCancel = 3,
    YesNo = 4
}
