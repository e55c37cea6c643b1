/*
 * Holds the display values of one crop AI model. The constructor takes the device user and a
 * server connection. SetApp then copies the model's short path, ID, detection type, shape key and
 * crop-type flag into plain properties, and Refresh repeats that copy from the same model. The
 * delete command asks the server to delete the model by its ID and then drops the local reference.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.Crops;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    [SRDITransient]
    public class AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel : ViewModelBase
    {
        ClientDeviceUser clientDeviceUser; 
        readonly MELLAREXServerConnection _serverConnection;

        public AdminCropsView_SelectedCropView_DefaultAIModels_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection) 
            : base()
        {
            this.clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
        }

        public ElnoRexCropAIModel? selectedAIModel = null;
        public string ModelPath { get; set; }        
        public System.Guid CropAIModelID { get; set; } = Guid.Empty;
        public string shortAIModelPath { get; set; } = string.Empty;
        public System.Guid CropID { get; set; } = Guid.Empty;
        public string Description { get; set; }
        public bool Active { get; set; }
        public bool Uploaded { get; set; }
        public bool ExistsInDatabase { get; set; }
        public string DetectionType { get; set; } = string.Empty;
        public string ShapeKey { get; set; } = string.Empty;
        public bool IsCropType { get; set; }        
        public void SetApp(CropRecordsApp app, ElnoRexCropAIModel aiModel)
        {            
            this.App = app;

            this.selectedAIModel = aiModel;

            // Takes the second segment of the path split on '/', so "models/corn.onnx" gives
            // "corn.onnx"; the path needs at least one '/' or the index fails.
            shortAIModelPath  = selectedAIModel.AIModelPath.Split('/')[1];

            CropAIModelID = aiModel.CropAIModelID;

            DetectionType = selectedAIModel.DetectionType;
            ShapeKey = selectedAIModel.ShapeKey;
            IsCropType = selectedAIModel.IsCropType;

            // The properties above raise no change events of their own, so this single
            // notification is the only update signal SetApp sends.
            RaisePropertyChanged("DefaultAIModels");
        }
        public override void Refresh()
        {
            SetApp(App, selectedAIModel);
        }

        public ICommand DeleteDefaultModelCommand_Unused => new DelegateCommand(async () =>
        {
            if (selectedAIModel is not null)
            {
                // Deletes using the CropAIModelID property copied in SetApp, not the ID read
                // directly from selectedAIModel.
                await ElnoRexCropAIModel_ServerRequests.DeleteElnoRexCropAIModel(serverConnection: _serverConnection, CropAIModelID);
                selectedAIModel = null;
            }
        });
    }
}
