/*
 * Adds a new NetCdf viewer tab through an extension method on the tabbed view, with no key, no
 * container and no SetApp call.
 */
using CropRecordsPCL;

using Microsoft.Extensions.DependencyInjection;
using CropRecordsClientDB;
using DalbeZo.Views.NetCdfView.NetCdf_Viewer;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    public static class NetCdf_Viewer_TabNavigator
    {


        public static void Display_NetCdfViewer(this TabbedView_ViewModel tabbedView)
        {
            var screenView_ViewModel = new NetCdf_Viewer_ViewModel
            {
                TabbedView = tabbedView
            };

            tabbedView.AddDocument(screenView_ViewModel, null);
        }
    }
}
