/*
 * Code-behind for the builder history user control. Its constructor only calls
 * InitializeComponent, and the layout lives in the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    public partial class SWATMapsBuilderHistory_View : UserControl
    {
        public SWATMapsBuilderHistory_View()
        {
            InitializeComponent();
        }
    }
}
