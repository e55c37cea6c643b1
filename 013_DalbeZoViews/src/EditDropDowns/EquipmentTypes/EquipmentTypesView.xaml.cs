/*
 * Code-behind for the equipment types page; its constructor only calls InitializeComponent to
 * build the control from XAML.
 */
using Microsoft.Extensions.Logging;


using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.EquipmentTypes
{
    /// <summary>
    /// Interaction logic for EquipmentTypesView.xaml
    /// </summary>
    public partial class EquipmentTypesView : UserControl
    {
        public EquipmentTypesView()
        {
            InitializeComponent();
        }



    }
}
