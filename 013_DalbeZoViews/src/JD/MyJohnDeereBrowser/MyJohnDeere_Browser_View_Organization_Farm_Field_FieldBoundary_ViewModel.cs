/*
 * Holds one field boundary for display and download. SetApp stores the app, user, company and
 * boundary objects and copies the boundary's name into a bindable property. The download command
 * saves the boundary as a zipped shapefile to a path the user picks. SetApp has to run before the
 * command is used, because the command reads the stored boundary.
 */
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    public class MyJohnDeere_Browser_View_Organization_Farm_Field_FieldBoundary_ViewModel
        : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null;
        private MJD_FieldBoundary _mjdFieldboundary = null;
        private Company _company = null;
        private string _boundaryName = "";
        public string BoundaryName
        {
            get { return _boundaryName; }
            set
            {
                _boundaryName = value;
                RaisePropertyChanged("BoundaryName");
            }
        }

        public void SetApp
            (
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            Company company,
            MJD_FieldBoundary mjd_fieldboundary
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _mjdFieldboundary = mjd_fieldboundary;
            _company = company;
            BoundaryName = mjd_fieldboundary.BoundaryName;
        }

        public System.Windows.Input.ICommand DownloadSHPCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var dlg = new Microsoft.Win32.SaveFileDialog();

                    // The suggested name is the boundary name plus .zip, so a boundary named North
                    // becomes North.zip; the user can change it in the dialog.
                    dlg.FileName = BoundaryName + ".zip";

                    if (dlg.ShowDialog() == true)
                    {
                        var filepath = new FilePathApp(dlg.FileName);
                        await _mjdFieldboundary.GetFieldBoundaryShpZip(filepath);
                    }
                });
            }
        }


    }
}
