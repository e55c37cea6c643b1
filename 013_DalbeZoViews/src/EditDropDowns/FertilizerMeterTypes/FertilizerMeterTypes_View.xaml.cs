/*
 * Code-behind for the fertilizer meter types user control; its constructor only loads the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CRC = CropRecordsPCL;


namespace DalbeZo.Views.EditDropDowns.FertilizerMeterTypes
{
    /// <summary>
    /// Interaction logic for FertilizerMeterTypes_View.xaml
    /// </summary>
    public partial class FertilizerMeterTypes_View : UserControl
    {

        public FertilizerMeterTypes_View() {
            InitializeComponent();
        }

    }

}
