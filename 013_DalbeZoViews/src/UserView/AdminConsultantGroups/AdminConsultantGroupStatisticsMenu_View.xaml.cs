/*
 * Code-behind for the consultant group statistics menu; the constructor only builds the layout
 * defined in its XAML.
 */
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Interaction logic for AdminConsultantGroupStatisticsMenu_View.xaml
    /// </summary>
    public partial class AdminConsultantGroupStatisticsMenu_View : UserControl
    {

        public AdminConsultantGroupStatisticsMenu_View()
        {

            InitializeComponent();

        }
    }
}
