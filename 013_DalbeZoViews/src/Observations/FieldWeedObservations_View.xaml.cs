/*
 * Builds the WPF control for a field's weed observation list by loading its XAML layout in the
 * constructor.
 */
using System.Windows.Controls;

namespace DalbeZo.Views.Observations
{
    /// <summary>
    /// Interaction logic for FieldWeedObservations_View.xaml
    /// </summary>
    public partial class FieldWeedObservations_View : UserControl
    {
        public FieldWeedObservations_View()
        {
            InitializeComponent();
        }
    }
}
