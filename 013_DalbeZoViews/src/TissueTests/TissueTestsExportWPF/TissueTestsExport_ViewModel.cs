/*
 * Backs a tissue-test export screen. The host calls SetApp to supply the app and the farm. The
 * bound export command then asks for a save path and hands the farm to a CSV exporter, which is
 * built from the injected device user and the data context's user DB info. SetApp must run before
 * the command executes, because the default file name reads the farm's name.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Win32;

namespace DalbeZo.Views.TissueTests.TissueTestsExportWPF
{
    [SRDITransient]
    public class TissueTestsExport_ViewModel : ViewModelBase
    {
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly CRDataContext _dataContext;
        private Farm_Desktop _farm;
        public TissueTestsExport_ViewModel(ClientDeviceUser clientDeviceUser, CRDataContext dataContext)
        {
            _clientDeviceUser = clientDeviceUser;
            _dataContext = dataContext;
            HeaderText = "Tissue Tests Export";
        }

        public ICommand ExportCSVCommand
        {
            get
            {
                // A new command object is built on each read of the property. The dialog's default
                // file name joins the farm name with a local timestamp to the second.
                return new DelegateCommand(() =>
                {
                    var dlg = new SaveFileDialog();
                    var now = DateTime.Now;
                    dlg.FileName = "TissueTestExport_" + _farm.FarmName + "_" + now.ToString("yyyyMMdd_HHmmss") + ".csv";
                    var result = dlg.ShowDialog();
                    // ShowDialog returns a nullable bool, so cancelling or closing the dialog
                    // (false or null) skips the export.
                    if (result == true)
                    {
                        var ttCSVExporter = new TissueTestCSVExporter(_clientDeviceUser, _dataContext.UserDBInfo);
                        ttCSVExporter.Export(dlg.FileName, _farm);
                    }
                });
            }
        }

        public override Type WPFViewType()
        {
            return typeof(TissueTestsExport_View);
        }

        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            App = app;
            _farm = farm;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
