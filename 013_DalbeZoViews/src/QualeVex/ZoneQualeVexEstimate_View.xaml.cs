using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.QualeVex
{
    /// <summary>
    /// Interaction logic for ZoneQualeVexEstimate_View.xaml
    /// </summary>
    public partial class ZoneQualeVexEstimate_View : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// The view has no code-behind logic. All of its data comes through bindings to the view
        /// models.
        /// </summary>
        public ZoneQualeVexEstimate_View()
        {
            InitializeComponent();
        }
    }
}
