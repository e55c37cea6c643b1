/*
 * Code-behind for one row of the crop health list; the constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyCropHealths
{
    /// <summary>
    /// Interaction logic for CompanyCropHealthsView_Row.xaml
    /// </summary>
    public partial class CompanyCropHealthsView_Row : UserControl
    {
        public CompanyCropHealthsView_Row()
        {
            InitializeComponent();
        }
    }
}
