/*
 * Shows an image in a closable tab, one tab per image path. An existing tab for the same path is
 * focused. Otherwise a view model is given the close button, tab host, parent window and path,
 * then added.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.ImageViewer;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class ImageViewer_TabNavigator(IServiceProvider serviceProvider)
{
    public void DisplayImage(TabbedView_ViewModel tabbedView, string imagePath)
    {
        // The path is used exactly as given, so two spellings of the same file, such as different
        // letter case, produce two tabs.
        var screenID = "ImageViewer " + imagePath;

        if (tabbedView.ScreenAlreadyExists(screenID))
        {
            tabbedView.FocusTab(screenID);
        }
        else
        {
            var viewModel = serviceProvider.GetRequiredService<ImageViewer_ViewModel>();

            viewModel.ShowTabCloseButton = true;
            viewModel.TabbedView = tabbedView;
            viewModel.ParentWindow = tabbedView.ParentWindow;
            viewModel.SetImagePath(imagePath);

            tabbedView.AddDocument(viewModel, screenID);
        }
    }
}
