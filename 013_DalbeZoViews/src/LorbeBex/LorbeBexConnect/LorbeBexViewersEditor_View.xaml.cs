/*
 * Code-behind for the viewers editor view. The constructor only loads the XAML layout, and all
 * behavior comes through bindings to its view model. Unlike the combobox item view, it applies no
 * theme here.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.FileDownload;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Win32;
using NLog;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using CropRecordsClientDB.Models.LorbeBex;
using Microsoft.Extensions.DependencyInjection;
using SRTransient = CropRecordsPCL.SRDITransient;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Interaction logic for LorbeBexViewersEditor_View.xaml
    /// </summary>
    public partial class LorbeBexViewersEditor_View : UserControl
    {
        public LorbeBexViewersEditor_View()
        {
            InitializeComponent();
        }

    }
}
