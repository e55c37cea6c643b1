/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyCropSettings
{
    public partial class CompanyCropSettingsView : UserControl
    {
        public CompanyCropSettingsView()
        {
            InitializeComponent();
        }
    }
}
