/*
 * Code-behind for the multi-KMZ export user control; its constructor only calls
 * InitializeComponent to load the layout defined in XAML.
 */
using DalbeZo.Views.FieldFileSelector;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.WindowsAPICodePack.Dialogs;
using NetTopologySuite.Geometries;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Windows.Controls;

namespace DalbeZo.Views.MultiKMZExport
{
    /// <summary>
    /// Interaction logic for MultiKMZExport_View.xaml
    /// </summary>
    public partial class MultiKMZExport_View : UserControl
    {
        public MultiKMZExport_View()
        {
            InitializeComponent();
        }
    }
}
