/*
 * Code-behind for the variable-rate calculation user control; its constructor only loads the
 * XAML-defined layout through InitializeComponent.
 */
using CropRecordsClientDB;
using CropRecordsWPF;

using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB.Models.VariableRate;

namespace DalbeZo.Views.VariableRate.VRCalcWPF
{
    /// <summary>
    /// Interaction logic for VRCalcWPFView.xaml
    /// </summary>
    public partial class VRCalcWPFView : UserControl
    {
        public VRCalcWPFView()
        {
            InitializeComponent();
        }
    }
}
