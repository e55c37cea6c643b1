/*
 * Builds this row control's XAML-defined content through InitializeComponent and holds no other
 * logic.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyUsers
{
    public partial class AdminFarmManagement_Grower_Row
    {
        public AdminFarmManagement_Grower_Row()
        {
            InitializeComponent();
        }
    }
}
