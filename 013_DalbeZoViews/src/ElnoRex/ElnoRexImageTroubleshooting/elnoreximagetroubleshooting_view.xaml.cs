/*
 * Code-behind for the troubleshooting view: it loads the XAML, then applies the WPF-UI application
 * theme to the control.
 */
using Wpf.Ui;
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageTroubleshooting
{
    //####################################################################

    public partial class ElnoRexImageTroubleshootingView : System.Windows.Controls.UserControl
    {
        public ElnoRexImageTroubleshootingView()
        {
            this.InitializeComponent();
            ApplicationThemeManager.Apply(this); // Apply WPF-UI theme updates
        }
    }
}
