// Stand-in for WPF-UI's Wpf.Ui.Controls.Button: a plain WPF button.
namespace Wpf.Ui.Controls
{
    public class Button : System.Windows.Controls.Button
    {
    }
}
