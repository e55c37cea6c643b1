/*
 * Code-behind for the control named as the view of one JohnDeereStatisticView_ViewModel row; it
 * only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminJohnDeere
{
    /// <summary>
    /// Interaction logic for JohnDeereStatisticView.xaml
    /// </summary>
    public partial class JohnDeereStatisticView : UserControl
    {
        public JohnDeereStatisticView()
        {
            InitializeComponent();
        }
    }
}
