/*
 * Builds the WPF control for one weed observation entry by loading its XAML layout in the
 * constructor, with no further logic.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Observations
{
    /// <summary>
    /// Interaction logic for FieldWeedObservations_Observation_View.xaml
    /// </summary>
    public partial class FieldWeedObservations_Observation_View : UserControl
    {
        public FieldWeedObservations_Observation_View()
        {
            InitializeComponent();
        }
    }
}
