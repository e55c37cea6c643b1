/*
 * Code-behind for the QualeVex details control. It only builds its XAML content through
 * InitializeComponent in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldQualeVexDetails
{
    /// <summary>
    /// Interaction logic for AdminFieldQualeVexDetails_View.xaml
    /// </summary>
    public partial class AdminFieldQualeVexDetails_View : UserControl
    {
        public AdminFieldQualeVexDetails_View()
        {
            InitializeComponent();
        }
    }
}
