/*
 * A WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsPCL.Enums;
using OxyPlot.Series;
using GeoLibrary.Model;

namespace DalbeZo.Views.VRZones
{
    public partial class VRZone_MainView : UserControl
    {
        public VRZone_MainView()
        {
            InitializeComponent();
        }
}
}
