/*
 * Code-behind for the air cart template list view; its constructor only loads the layout defined
 * in XAML.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    /// <summary>
    /// Interaction logic for AirCartTemplateList_View.xaml
    /// </summary>
    public partial class AirCartTemplateList_View : UserControl
    {
        public AirCartTemplateList_View()
        {
            InitializeComponent();
        }
    }
}
