/*
 * WPF user control whose constructor loads its XAML-defined layout through InitializeComponent; it
 * has no code-behind logic of its own.
 */
namespace DalbeZo.Views.FieldView.FieldFileHistory
{
    /// <summary>
    /// Interaction logic for FieldFileHistory_Revision_View.xaml
    /// </summary>
    public partial class FieldFileHistory_Revision_View : System.Windows.Controls.UserControl
    {
        public FieldFileHistory_Revision_View()
        {
            InitializeComponent();
        }
    }
}
