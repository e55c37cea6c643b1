/*
 * Code-behind for the ERA5 data view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Admin.AdminEra5Data
{
    public partial class AdminEra5Data_View : UserControl
    {
        public AdminEra5Data_View()
        {
            InitializeComponent();
        }
    }
}
