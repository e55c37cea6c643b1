/*
 * Code-behind for the climate field statistics screen; it only loads the layout defined in its
 * XAML.
 */
using System.Windows.Controls;
namespace DalbeZo.Views.UserView.AdminClimateFieldView
{
    /// <summary>
    /// Interaction logic for AdminClimateFieldViewWPF.xaml
    /// </summary>
    public partial class AdminClimateFieldViewWPF : UserControl
    {
        public AdminClimateFieldViewWPF()
        {
            InitializeComponent();
        }
    }
}
