/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class RateDescriptionFormulationWindowView : UserControl
    {
        public RateDescriptionFormulationWindowView()
        {
            InitializeComponent();
        }
    }
}
