/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent to build the
 * element tree declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.JD.MyJohnDeereSetup
{
    /// <summary>
    /// Interaction logic for MyJohnDeere_Setup_Organization_Farm_Field_View.xaml
    /// </summary>
    public partial class MyJohnDeere_Setup_Organization_Farm_Field_View : UserControl
    {

        public MyJohnDeere_Setup_Organization_Farm_Field_View()
        {
            InitializeComponent();
            
        }
    }
}
