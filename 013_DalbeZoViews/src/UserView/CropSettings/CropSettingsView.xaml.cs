/*
 * Code-behind for the crop settings WPF user control; its constructor only loads the XAML markup
 * through InitializeComponent.
 */
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CropSettings
{
    /// <summary>
    /// Interaction logic for CropSettingsView.xaml
    /// </summary>
    public partial class CropSettingsView : UserControl
    {
        public CropSettingsView()
        {
            InitializeComponent();
        }
    }
}
