/*
 * Code-behind for a WPF user control; its constructor just calls InitializeComponent to load the
 * XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
    /// <summary>
    /// Interaction logic for MyJohnDeere_Setup_Organization_View.xaml
    /// </summary>
    public partial class MyJohnDeere_Setup_Organization_View : UserControl
    {

        public MyJohnDeere_Setup_Organization_View()
        {
            InitializeComponent();

        }
    }
}
