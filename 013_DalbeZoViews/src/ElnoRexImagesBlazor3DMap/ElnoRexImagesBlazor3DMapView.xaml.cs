/*
 * A WPF user control whose code-behind only builds its XAML and applies the app theme.
 */
using Wpf.Ui.Appearance;

namespace DalbeZo.Views.ElnoRexImagesBlazor3DMap
{
    /// <summary>
    /// Interaction logic for ElnoRexImagesBlazor3DMapView.xaml
    /// </summary>
    public partial class ElnoRexImagesBlazor3DMapView : System.Windows.Controls.UserControl
    {
        public ElnoRexImagesBlazor3DMapView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the XAML-built elements exist to receive the
            // theme.
            ApplicationThemeManager.Apply(this);
        }
    }
}
