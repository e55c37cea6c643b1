/*
 * Code-behind for the Pessl station list control. Its constructor only calls InitializeComponent,
 * which builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    /// <summary>
    /// Interaction logic for AdminPessl_View.xaml
    /// </summary>
    public partial class AdminPessl_View : UserControl
    {
        public AdminPessl_View()
        {
            InitializeComponent();
        }
    }
}
