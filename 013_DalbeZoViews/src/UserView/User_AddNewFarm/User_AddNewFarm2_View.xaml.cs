/*
 * Code-behind for the WPF form that creates a new farm; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_AddNewFarm
{
    /// <summary>
    /// Interaction logic for User_AddNewFarm2_View.xaml
    /// </summary>
    public partial class User_AddNewFarm2_View : UserControl
    {
        public User_AddNewFarm2_View()
        {
            InitializeComponent();
        }
    }
}
