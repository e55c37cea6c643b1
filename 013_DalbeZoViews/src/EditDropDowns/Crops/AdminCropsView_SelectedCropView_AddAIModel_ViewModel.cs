/*
 * Supplies the list of AI models offered when adding a model to the selected crop. SetApp stores
 * the app and the user, takes the database info from the user's database, and exposes the supplied
 * models as a BindingList.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public class AdminCropsView_SelectedCropView_AddAIModel_ViewModel : ViewModelBase
    {
        public BindingList<ElnoRexAIModel> ElnoRexAIModels
        {
            get
            {
                return elnoRexAIModels;
            }
            set
            {
                // The setter raises no change notification, so a binding only sees a list that was
                // in place when it was read.
                elnoRexAIModels = value;
            }
        }
        private BindingList<ElnoRexAIModel> elnoRexAIModels = new BindingList<ElnoRexAIModel>();
        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, List<ElnoRexAIModel> elnoRexAIModels)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = clientDeviceUser.UserDB.dbinfo;

            // A BindingList built from an IList wraps that list rather than copying it.
            this.ElnoRexAIModels = new BindingList<ElnoRexAIModel>(elnoRexAIModels);
        }
    }
}
