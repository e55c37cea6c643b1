/*
 * Code-behind for a WPF user control that displays one default AI model of a crop; its constructor
 * does nothing beyond building the XAML-defined visual tree through InitializeComponent.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models.Crops;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    /// <summary>
    /// Interaction logic for AdminCropsView_SelectedCropView_DefaultAIModels.xaml
    /// </summary>
    public partial class AdminCropsView_SelectedCropView_DefaultAIModels : UserControl
    {
        public AdminCropsView_SelectedCropView_DefaultAIModels()
        {
            InitializeComponent();
        }
    }
}
