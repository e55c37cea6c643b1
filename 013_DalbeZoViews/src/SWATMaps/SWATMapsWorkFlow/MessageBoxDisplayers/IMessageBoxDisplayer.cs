/*
 * Abstracts message boxes: a text-only Show, and an owned, captioned Show taking a button set and
 * returning a bool.
 */
using System.Windows;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.MessageBoxDisplayers;

public interface IMessageBoxDisplayer
{
    void Show(string messageBoxText);
    bool Show(Window owner, string messageBoxText, string caption, MessageBoxDisplayerButton button);
}
