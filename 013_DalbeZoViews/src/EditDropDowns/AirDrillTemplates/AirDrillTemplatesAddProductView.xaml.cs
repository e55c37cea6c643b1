/*
 * Code-behind for a user control that only loads its XAML-defined content through
 * InitializeComponent and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsCore;
using CropRecordsClientDB;
using DalbeZo;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    /// <summary>
    /// Interaction logic for AirDrillTemplatesAddProductView.xaml
    /// </summary>
    public partial class AirDrillTemplatesAddProductView : UserControl
    {
        public AirDrillTemplatesAddProductView()
        {
            InitializeComponent();
        }
    }
}
