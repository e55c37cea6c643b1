/*
 * Shows WPF message boxes for view-model code. Every call is routed through the view model's
 * RunOnUIThread, so the dialog runs on the UI thread.
 */
using System.Windows;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.MessageBoxDisplayers;

public class MessageBoxDisplayerWPF : IMessageBoxDisplayer
{
    private DalbeZo.Views.ViewModelBase _ViewModelBase;

    public MessageBoxDisplayerWPF(DalbeZo.Views.ViewModelBase viewModelBase)
    {
        _ViewModelBase = viewModelBase;
    }

    public void Show(string messageBoxText)
    {
        _ViewModelBase.RunOnUIThread(() =>
        {
            MessageBox.Show(messageBoxText);
        });
    }

    /// <summary>
    /// The dialog is parented to the view model's ParentWindow, and the owner argument is not used.
    /// The method returns true only for Yes, so OK, No, Cancel and closing the dialog all give
    /// false.
    /// </summary>
    public bool Show(Window owner, string messageBoxText, string caption, MessageBoxDisplayerButton button)
    {
        bool retval = false;

        _ViewModelBase.RunOnUIThread(() =>
        {
            MessageBoxButton messageBoxButton = MessageBoxDisplayButtonToMessagBoxButton(button);

            retval = MessageBox.Show(_ViewModelBase.ParentWindow, messageBoxText, caption, messageBoxButton) == MessageBoxResult.Yes;
        });

        return retval;
    }

    private MessageBoxButton MessageBoxDisplayButtonToMessagBoxButton(MessageBoxDisplayerButton button)
    {
        switch (button)
        {
            case MessageBoxDisplayerButton.OK:
                return MessageBoxButton.OK;
            case MessageBoxDisplayerButton.YesNo:
                return MessageBoxButton.YesNo;
            case MessageBoxDisplayerButton.OKCancel:
                return MessageBoxButton.OKCancel;
            case MessageBoxDisplayerButton.YesNoCancel:
                return MessageBoxButton.YesNoCancel;
            // Any unmapped button value falls back to a plain OK box.
            default:
                return MessageBoxButton.OK;
        }
    }
}
