/*
 * Code-behind for the fertilizer editor view; it only loads its XAML layout through
 * InitializeComponent.
 */
namespace DalbeZo.Views.EditDropDowns.FertilizersEditor
{
    /// <summary>
    /// Interaction logic for Fertilizers_Editor_View.xaml
    /// </summary>
    public partial class Fertilizers_Editor_View : System.Windows.Controls.UserControl
    {
        public Fertilizers_Editor_View()
        {
            InitializeComponent();
        }
    }
}
