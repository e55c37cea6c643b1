/*
 * Code-behind for one equipment type row control; the constructor only calls InitializeComponent
 * to load the XAML layout.
 */
using Microsoft.Extensions.Logging;


using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.EquipmentTypes
{
    /// <summary>
    /// Interaction logic for EquipmentTypesView_Row.xaml
    /// </summary>
    public partial class EquipmentTypesView_Row : UserControl
    {
        public EquipmentTypesView_Row()
        {
            InitializeComponent();
        }

    }
}
