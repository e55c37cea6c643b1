/*
 * Code-behind for a WPF row control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyCropSettings
{
    public partial class CompanyCropSettingsView_Row : UserControl
    {
        public CompanyCropSettingsView_Row()
        {
            InitializeComponent();
        }
    }
}
