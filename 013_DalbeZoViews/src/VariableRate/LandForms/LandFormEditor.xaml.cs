using System.Windows.Controls;

namespace DalbeZo.Views.VariableRate.LandForms
{
    /// <summary>
    /// Interaction logic for LandFormEditor.xaml
    /// </summary>
    public partial class LandFormEditor : UserControl
    {
        /// <summary>
        /// Has no logic beyond loading its XAML content.
        /// </summary>
        public LandFormEditor()
        {
            InitializeComponent();
        }
    }
}
