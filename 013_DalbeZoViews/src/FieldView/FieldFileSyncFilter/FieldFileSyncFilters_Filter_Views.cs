/*
 * WPF user control for a single filter row; its constructor only loads the XAML-defined layout
 * through InitializeComponent, with no further code-behind logic.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldView.FieldFileSyncFilter
{
    /// <summary>
    /// Interaction logic for FieldFileSyncFilters_Filter_View.xaml
    /// </summary>
    public partial class FieldFileSyncFilters_Filter_View : UserControl
    {
        public FieldFileSyncFilters_Filter_View()
        {
            InitializeComponent();
        }
    }
}
