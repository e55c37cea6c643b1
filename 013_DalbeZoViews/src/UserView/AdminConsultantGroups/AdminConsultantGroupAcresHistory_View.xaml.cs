/*
 * Code-behind for the consultant group acres history screen; it only builds the layout defined in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL;
using DalbeZo.Views;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    /// <summary>
    /// Interaction logic for AdminConsultantGroupAcresHistory_View.xaml
    /// </summary>
    public partial class AdminConsultantGroupAcresHistory_View : UserControl
    {
        public AdminConsultantGroupAcresHistory_View()
        {
            InitializeComponent();
        }
    }
}
