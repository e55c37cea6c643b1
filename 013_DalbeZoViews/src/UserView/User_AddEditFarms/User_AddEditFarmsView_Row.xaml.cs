/*
 * Code-behind for the WPF control that shows one farm row; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.User_AddEditFarms
{
    /// <summary>
    /// Interaction logic for User_AddEditFarms_View_Row.xaml
    /// </summary>
    public partial class User_AddEditFarmsView_Row : UserControl
    {
        public User_AddEditFarmsView_Row()
        {
            InitializeComponent();
        }        
    }
}
