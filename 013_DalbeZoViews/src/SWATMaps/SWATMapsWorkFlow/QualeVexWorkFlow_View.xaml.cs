/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using CropRecordsPCL;
using CropRecordsWPF;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    /// <summary>
    /// Interaction logic for QualeVexWorkFlow_View.xaml
    /// </summary>
    public partial class QualeVexWorkFlow_View : UserControl
    {
        public QualeVexWorkFlow_View()
        {
            InitializeComponent();
        }
    }
}
