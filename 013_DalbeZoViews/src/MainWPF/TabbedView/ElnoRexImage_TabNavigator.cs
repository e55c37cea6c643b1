/*
 * Shows one image tab for each bucket-and-path pair and focuses it if it is already open. A new
 * view model has its image data loaded through SetImage first. The tab is added under the key only
 * after that load completes.
 */
using System;
using System.Threading.Tasks;
using DalbeZo.Views.ElnoRexImage;
using CropRecordsPCL;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    [SRDISingleton]
    public class ElnoRexImage_TabNavigator
    {
        private readonly IServiceProvider serviceProvider;
        public ElnoRexImage_TabNavigator(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public async Task DisplayElnoRexImage(TabbedView_ViewModel tabbedView, Guid farmID, Guid fieldID, Guid elnoRexImageID, double latitude, double longitude, double gpsAcccuracy, string elnoRexName, string bucketName, string imagePath, string fileSize, string swatZone, bool showTabCloseButton)
        {
            // The bucket and path are joined with no separator, for example "b" with "x/y.jpg"
            // gives "ElnoRexImage bx/y.jpg".
            string screenID = $"ElnoRexImage {bucketName}{imagePath}";

            // Farm, field, image ID, coordinates and the other arguments are not part of the key,
            // so a later call for the same bucket and path focuses the open tab as it is.
            if (tabbedView.ScreenAlreadyExists(screenID))
            {
                tabbedView.FocusTab(screenID);
            }
            else
            {
                var viewModel = serviceProvider.GetRequiredService<ElnoRexImage_ViewModel>();
                // Here the caller decides whether the close button shows; most of the other
                // navigators always set it to true.
                viewModel.ShowTabCloseButton = showTabCloseButton;
                viewModel.TabbedView = tabbedView;
                viewModel.ParentWindow = tabbedView.ParentWindow;
                // SetImage is awaited before AddDocument. If SetImage throws, no document is added
                // and the next call finds no tab and tries again.
                await viewModel.SetImage(tabbedView.App, farmID, fieldID, elnoRexImageID, latitude, longitude, gpsAcccuracy, elnoRexName, bucketName, imagePath, fileSize, swatZone, "");
                tabbedView.AddDocument(viewModel, screenID);
            }
            return;
        }
    }
}
