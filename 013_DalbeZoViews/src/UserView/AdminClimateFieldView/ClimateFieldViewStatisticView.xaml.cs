/*
 * Code-behind for one farm statistics row; it only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminClimateFieldView
{
    /// <summary>
    /// Interaction logic for ClimateFieldViewStatisticView.xaml
    /// </summary>
    public partial class ClimateFieldViewStatisticView : UserControl
    {
        public ClimateFieldViewStatisticView()
        {
            InitializeComponent();
        }
    }
}
