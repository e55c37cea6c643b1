using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.FileDownload;
using CRecordsPCL.Messages;
using CropRecords.Cloud.DTOs;
using DalbeZo.Messages.CropRecordsTabbedView;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.CropRecordsTabbedView.Messages;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.LorbeBex.AssignLorbeBexToCompany;
using CropRecordsPCL.Sync.LorbeBex.ConnectToLorbeBex;
using CropRecordsPCL.Sync.LorbeBex.GetCompaniesLorbeBexesCanView;
using CropRecordsPCL.Sync.LorbeBex.GetConnectedLorbeBexes;
using CropRecordsPCL.Sync.LorbeBex.GetLorbeBexCSVRawData;
using CropRecordsPCL.Sync.LorbeBex.SetLorbeBexNameForCompany;
using CropRecordsPCL.Sync.LorbeBex.SetLorbeBexUserViewConfig;
using CropRecordsPCL.Sync.LorbeBex.UnassignLorbeBexFromCompany;
using CropRecordsPCL.Sync.LorbeBex.UploadLorbeBexCSV;
using CropRecordsWPF;
using Microsoft.Win32;
using NLog;
using CropRecordsPCL.Models.History;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using CropRecordsClientDB.Models.LorbeBex;
using CropRecordsPCL.Sync.LorbeBex.DownloadLorbeBexCSV;
using Microsoft.Extensions.DependencyInjection;
using SRTransient = CropRecordsPCL.SRDITransient;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Interaction logic for LorbeBexViewersEditor_View.xaml
    /// </summary>
    public partial class LorbeBexViewersEditor_View : UserControl
    {
        /// <summary>
        /// Code-behind only. The control's behaviour lives in its XAML and bound view model.
        /// </summary>
        public LorbeBexViewersEditor_View()
        {
            InitializeComponent();
        }

    }
}
