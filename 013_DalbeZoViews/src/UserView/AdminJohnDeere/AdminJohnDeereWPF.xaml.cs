/*
 * Code-behind for the control that AdminJohnDeere_ViewModel names as its view; it only loads its
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminJohnDeere
{
    /// <summary>
    /// Interaction logic for AdminJohnDeereWPF.xaml
    /// </summary>
    public partial class AdminJohnDeereWPF : UserControl
    {
        public AdminJohnDeereWPF()
        {
            InitializeComponent();
        }
    }
}
