/*
 * Code-behind for the disease editor control; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class WeedObservation_DiseaseEditor_Control : UserControl
    {
        public WeedObservation_DiseaseEditor_Control()
        {
            InitializeComponent();
        }
    }
}
