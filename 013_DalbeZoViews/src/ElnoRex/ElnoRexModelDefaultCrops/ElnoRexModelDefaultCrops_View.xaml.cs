/*
 * Code-behind for the default-crops user control, the type that
 * ElnoRexModelDefaultCrops_ViewModel.WPFViewType returns. The constructor loads the XAML-defined
 * content first and then applies the Wpf.Ui application theme to the built control.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using Wpf.Ui.Appearance;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection.Admin;
using CropRecordsPCL.ServerConnection.Admin.AdminCrops;

namespace DalbeZo.Views.ElnoRex.ElnoRexModelDefaultCrops
{
    /// <summary>
    /// Interaction logic for ElnoRexModelDefaultCrops_View.xaml
    /// </summary>
    public partial class ElnoRexModelDefaultCropsView : UserControl
    {
        public ElnoRexModelDefaultCropsView()
        {
            InitializeComponent();
            ApplicationThemeManager.Apply(this);
        }
    }
}
