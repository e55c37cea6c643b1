/*
 * Extension method that lets any ViewModelBase show a modal message box with a header.
 */
namespace DalbeZo.Helper;

using System.Windows;
using DalbeZo.Views;

public static class ViewModelBaseHelper
{
    public static void ShowMessage(this ViewModelBase viewModel, string message, string header)
    {
        MessageBox.Show(message, header);
    }
}
