/*
 * Code-behind for the field details user control. It only builds its XAML-defined content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldDetails
{
    /// <summary>
    /// Interaction logic for AdminFieldDetails_View.xaml
    /// </summary>
    public partial class AdminFieldDetails_View : UserControl
    {
        public AdminFieldDetails_View()
        {
            InitializeComponent();
        }
    }
}
