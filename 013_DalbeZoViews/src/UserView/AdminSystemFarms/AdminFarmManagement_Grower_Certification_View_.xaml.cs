/*
 * Code-behind for the grower certification view; it only loads the XAML, so its data context must
 * be assigned by whoever hosts it.
 */
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms
{
    /// <summary>
    /// Interaction logic for AdminFarmManagement_Grower_Certification_View.xaml
    /// </summary>
    public partial class AdminFarmManagement_Grower_Certification_View : UserControl
    {
        public AdminFarmManagement_Grower_Certification_View()
        {
            InitializeComponent();
        }
    }
}
