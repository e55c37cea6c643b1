/*
 * Opens a files tab for a farm's field when a current user is signed in. The view model is loaded
 * with the farm and field and added with no screen ID, so the same field can be open in several
 * tabs.
 */
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.FieldView.FieldFiles;
using CropRecordsClientDB;
using System;
using CropRecordsPCL;

namespace DalbeZo.Views.MainWPF.TabbedView;

[SRDISingleton]
public class FieldFilesView_TabNavigator(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
{
    public void DisplayFieldFilesView(TabbedView_ViewModel tabbedView, Farm_Desktop farm, Field field)
    {
        if (clientDeviceUser.CurrentUser == null)
        {
            return;
        }

        var viewModelToShow = serviceProvider.GetRequiredService<FieldFiles_View_ViewModel>();
        viewModelToShow.TabbedView = tabbedView;
        viewModelToShow.Load(farm, field);

        tabbedView.AddDocument(viewModelToShow);
    }
}
