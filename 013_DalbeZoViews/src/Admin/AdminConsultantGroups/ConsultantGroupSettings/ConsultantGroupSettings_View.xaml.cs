/*
 * Code-behind for the consultant group settings screen; its constructor only loads the
 * XAML-defined layout through InitializeComponent.
 */
using System.Windows.Controls;
using CropRecordsPCL;

namespace DalbeZo.Views.Admin.AdminConsultantGroups.ConsultantGroupSettings
{
    public partial class ConsultantGroupSettings_View : UserControl
    {
        public ConsultantGroupSettings_View()
        {
            InitializeComponent();
        }
    }
}
