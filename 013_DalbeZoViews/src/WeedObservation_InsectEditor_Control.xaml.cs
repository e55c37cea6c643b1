/*
 * Code-behind for the insect editor control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class WeedObservation_InsectEditor_Control : UserControl
    {
        public WeedObservation_InsectEditor_Control()
        {
            InitializeComponent();
        }
    }
}
