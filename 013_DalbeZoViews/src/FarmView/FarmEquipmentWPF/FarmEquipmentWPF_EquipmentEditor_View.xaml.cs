/*
 * Code-behind for the equipment editor view. Its only logic is the constructor, which loads the
 * XAML through InitializeComponent.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.FarmView.FarmEquipmentWPF;

/// <summary>
/// Interaction logic for FarmEquipmentWPF_EquipmentEditor_View.xaml
/// </summary>
public partial class FarmEquipmentWPF_EquipmentEditor_View
{
    public FarmEquipmentWPF_EquipmentEditor_View()
    {
        InitializeComponent();
    }

 
}
