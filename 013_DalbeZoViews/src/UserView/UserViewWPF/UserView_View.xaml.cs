/*
 * Code-behind for the user view control; the constructor only loads the layout defined in the XAML
 * through InitializeComponent.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mouse = System.Windows.Input.Mouse;


namespace DalbeZo.Views.UserView.UserViewWPF
{
    /// <summary>
    /// Interaction logic for UserView_View.xaml
    /// </summary>
    public partial class UserView_View : UserControl
    {
        public UserView_View()
        {
            InitializeComponent();

        }
    }
}
