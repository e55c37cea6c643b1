using System.ComponentModel;
using System.Windows;

namespace CropRecordsWPF
{
    /// <summary>
    /// A window of the program: before it closes it asks its view model (DataContext) whether it
    /// may close, and stays open when the answer is no.
    /// </summary>
    public class CRWindow : Window
    {
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DataContext is ViewModelBaseWPF viewModel && !viewModel.WindowWillClose())
                e.Cancel = true;

            base.OnClosing(e);
        }
    }

    /// <summary>
    /// A main window (main form, farm view) that fills its content itself.
    /// </summary>
    public class CRWindow2 : CRWindow
    {
    }
}
