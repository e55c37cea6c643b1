/*
 * Code-behind for the observation-date control. Its constructor only calls InitializeComponent,
 * which builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminQualeVex
{
    /// <summary>
    /// Interaction logic for AdminPesslStation_ObservationDate_View.xaml
    /// </summary>
    public partial class AdminPesslStation_ObservationDate_View : UserControl
    {
        public AdminPesslStation_ObservationDate_View()
        {
            InitializeComponent();
        }
    }
}
