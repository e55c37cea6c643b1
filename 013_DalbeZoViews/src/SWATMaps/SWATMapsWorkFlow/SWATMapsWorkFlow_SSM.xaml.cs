/*
 * Code-behind that loads this user control's XAML markup, which holds its layout and bindings.
 */
using System.Windows.Controls;
using System.Windows;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlow_SSM : UserControl
    {
        public SWATMapsWorkFlow_SSM()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

       
    }
}
