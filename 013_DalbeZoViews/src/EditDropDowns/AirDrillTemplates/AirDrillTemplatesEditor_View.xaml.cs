/*
 * Code-behind for the air drill editor view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    public partial class AirDrillTemplatesEditor_View : UserControl
    {
        public AirDrillTemplatesEditor_View()
        {
            InitializeComponent();
        }
    }
}
