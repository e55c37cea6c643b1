/*
 * Code-behind for the view that links a farm to a consultant group; it only loads the XAML and
 * sets no data context itself.
 */
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms
{
    /// <summary>
    /// Interaction logic for AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_View.xaml
    /// </summary>
    public partial class AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_View : UserControl
    {
        public AdminFarmManagement_Grower_Farm_LinkToConsultantGroup_View()
        {
            InitializeComponent();
        }
    }
}
