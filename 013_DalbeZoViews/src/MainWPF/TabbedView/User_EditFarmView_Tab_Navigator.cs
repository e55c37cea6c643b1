/*
 * Opens a new tab for editing one farm, creating the view model with new, giving it the tabbed
 * view, then the app and farm, and adding it as a document.
 */
using DalbeZo.Views.UserView.User_EditFarm;

using CropRecordsClientDB;


namespace DalbeZo.Views.MainWPF.TabbedView
{
    [CropRecordsPCL.SRDISingleton()]
    public class User_EditFarmView_Tab_Navigator
    {
        public void DisplayUser_EditFarmView(TabbedView_ViewModel tabbedView, Farm_Desktop farm)
        {
            var viewModel = new User_EditFarmView_ViewModel();
            viewModel.TabbedView = tabbedView;
            viewModel.SetApp(tabbedView.App, farm);
            // No screen id is used, so opening the same farm twice gives two tabs.
            tabbedView.AddDocument(viewModel);
        }
    }
}
