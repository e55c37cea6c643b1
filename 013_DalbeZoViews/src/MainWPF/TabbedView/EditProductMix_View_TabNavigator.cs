/*
 * Opens a new tab for editing one product mix, creating the view model with new, giving it the
 * tabbed view, then the app and product mix, and adding it as a document.
 */
using DalbeZo.Views.UserView.CompanyProductMixes;
using CropRecordsPCL;


namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton()]
    public class EditProductMix_View_TabNavigator
    {
        public void Display_EditProductMix_View(TabbedView_ViewModel tabbedView, CropRecordsApp app, CropRecordsClientDB.ProductMix productMix)
        {
            var viewModel = new CompanyProductMixes_EditProductMix_ViewModel();
            viewModel.TabbedView = tabbedView;
            // App is read from the tabbed view, not from the app parameter.
            viewModel.SetProductMix(tabbedView.App, productMix);
            tabbedView.AddDocument(viewModel);
        }
    }
}
