using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsClientDB.Enums;
using CropRecordsPCL.Enums;
using CropRecordsPCL.ProximityData;
using CropRecordsPCL.GeoMath.GeoJSON;
using CropRecordsPCL.GeoMath;
using OxyPlot.Series;
using GeoLibrary.Model;
using CropRecordsPCL.Utilities;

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
